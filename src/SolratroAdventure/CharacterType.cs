namespace SolratroAdventure
{
    /// <summary>
    /// 角色的类型
    /// </summary>
    internal enum CharacterType
    {
        /// <summary>
        /// Any value other than Solratro makes GetCharacter use plain Character.
        /// </summary>
        Normal = 0,

        Solratro = 1
    }
}
