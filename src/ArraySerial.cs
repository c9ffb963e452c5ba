namespace ToolBasket
{
    /// <summary>
    /// Slot index into the three KeyCode slots of each action in InputScriptableObject.
    /// </summary>
    public enum ArraySerial
    {
        /// <summary>
        /// The slot in common use, 0, the one SolratroInput reads first.
        /// </summary>
        CommonUse = 0,
    }
}
