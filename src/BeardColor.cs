/// <summary>
/// Colour a piece was given by the colour brush; the first value is no colour.
/// </summary>
public enum BeardColor
{
    none,
    color1,
    color2,
    color3,
    color4,
    color5
}
