using UnityEngine;

/// <summary>
/// Holds nothing and adds nothing to BumboElement.
/// </summary>
public class AI : BumboElement 
{

 
}
