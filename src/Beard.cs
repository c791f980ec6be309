using UnityEngine;

/// <summary>
/// One beard or hair piece: its length and the colour brushed on it.
/// </summary>
public class Beard : MonoBehaviour
{
    public BeardType type;
    public BeardColor color;
}
