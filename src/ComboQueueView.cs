using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// For using in ComboSignController
/// Displays a queue of one sign per ComboType
/// </summary>
public class ComboQueueView : BumboElement
{
    /// <summary>
    /// Icon objects shown in the queue, one per combo type.
    /// </summary>
    public List<GameObject> icons;
}
