using UnityEngine;

/// <summary>
/// 雨伞的状态
/// </summary>
internal enum UnbrellaStatus
{
    /// <summary>
    /// None is the default, meaning no umbrella state yet.
    /// </summary>
    None,
    Open,
    Close
}
