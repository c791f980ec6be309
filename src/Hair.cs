using UnityEngine;

/// <summary>
/// One hair piece's length.
/// </summary>
public class Hair : MonoBehaviour
{
    public BeardType type;
}
