/*
 * Colors a set of renderers from a ColorScheme when Start runs, and also in the editor because of
 * ExecuteInEditMode. A spawner can force a scheme through OnSpawn, which must run before Start,
 * since Start reads the forced scheme only once. Without a forced scheme, or with
 * _ignoreSpawnerColor set, a weighted random scheme is drawn from _schemes. Colorize writes the
 * scheme's colors into one material instance that every listed renderer then shares.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Colorization : MonoBehaviour, ISpawnParametersReciever
{
    [SerializeField]
    private ColorSchemeList _schemes;

    [SerializeField]
    private Renderer[] _renderers;

    [SerializeField]
    private int _editorSchemeNum;

    [SerializeField]
    bool _ignoreSpawnerColor;

    private ColorScheme _forcedColor;

    private void Start()
    {
        // Nothing happens when no forced scheme applies and there is no non-empty list to draw
        // from.
        if ((_forcedColor == null || _ignoreSpawnerColor) && 
            (_schemes == null || _schemes.Elements.Length <= 0))
        {
            return;
        }

        ColorScheme scheme;
        if (_forcedColor != null && !_ignoreSpawnerColor)
        {
            scheme = _forcedColor;
        }
        else
        {
            scheme = _schemes.GetRandomScheme();
        }

        Colorize(scheme);
    }

    private void Colorize(ColorScheme scheme)
    {
        // Renderer.material yields the first renderer's own material instance, so editing it
        // leaves the shared asset unchanged.
        Material schemeMaterial = _renderers[0].material;
        schemeMaterial.SetColor("_MainColor", scheme.MainColor);
        schemeMaterial.SetColor("_RedMaskColor", scheme.RedMaskColor);
        schemeMaterial.SetColor("_GreenMaskColor", scheme.GreenMaskColor);
        schemeMaterial.SetColor("_BlueMaskColor", scheme.BlueMaskColor);
        schemeMaterial.SetColor("_AlphaMaskColor", scheme.AlphaMaskColor);

        // Assigning the same instance to every renderer makes them all show the colors set above.
        foreach (var renderer in _renderers)
        {
            renderer.material = schemeMaterial;
        }
    }

    public void OnSpawn(SpawnParameters parameters)
    {
        SpawnColorParameter colorParameter = parameters.GetParameter<SpawnColorParameter>();
        // Without a color parameter, any scheme forced earlier stays in place.
        if (colorParameter != null)
        {
            _forcedColor = colorParameter.Color;
        }
    }
}
