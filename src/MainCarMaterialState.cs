/// <summary>
/// Appearance state of the main car's material: normal, ghost, or blinking.
/// </summary>
public enum MainCarMaterialState {
    Normal,
    Ghost,
    Blink
}
