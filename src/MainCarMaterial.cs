/*
 * Each frame, copies the state chosen by the parent MainCarMaterialSwitcher onto this renderer as
 * the matching material. Doing so in LateUpdate reads the state the switcher set in its Update
 * that frame.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MainCarMaterial : MonoBehaviour
{
	public Material NormalMaterial;
	public Material GhostMaterial;
	public Material BlinkMaterial;

	private MeshRenderer _renderer;
	private MainCarMaterialSwitcher _stateParent;

	private void Awake ()
	{
		_renderer = GetComponent<MeshRenderer>();
		_stateParent = GetComponentInParent<MainCarMaterialSwitcher>();
	}

	private void LateUpdate ()
	{
		Material renderMaterial;

		switch (_stateParent.State)
		{
			case MainCarMaterialState.Ghost:
				renderMaterial = GhostMaterial;
				break;

			case MainCarMaterialState.Blink:
				if (BlinkMaterial != null)
				{
					renderMaterial = BlinkMaterial;
					// Sets the colour on the referenced blink material itself, so every renderer
					// sharing it shows the same colour.
					renderMaterial.SetColor("_Color", _stateParent.BlinkColor);
				}
				else
				{
					// Without a blink material, blinking shows the normal material.
					renderMaterial = NormalMaterial;
				}
				break;

			default:
				renderMaterial = NormalMaterial;
				break;
		}

		_renderer.sharedMaterial = renderMaterial;
	}
}
