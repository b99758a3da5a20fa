/*
 * Stores five colors as an asset: a main color plus one for each mask channel, which Colorization
 * copies into material properties.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewColorScheme", menuName = "Custom/ColorScheme")]
public class ColorScheme : ScriptableObject
{
    public Color MainColor = Color.white;
    public Color RedMaskColor = Color.red;
    public Color GreenMaskColor = Color.green;
    public Color BlueMaskColor = Color.blue;
    public Color AlphaMaskColor = Color.magenta;
}
