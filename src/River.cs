/*
 * Animates a water surface by scrolling the material's main texture offset every frame and cycling
 * through Textures at a fixed interval.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class River : MonoBehaviour
{
    public Texture2D[] Textures;
    public float SwapTime;
    public float UVSpeed;
    
    private Queue<Texture2D> _textureQueue;
    private Material _material;
	
    private void Start ()
    {
        // Reading .material gives this renderer its own material instance, so the changes don't
        // affect other objects that share the asset.
        _material = GetComponent<MeshRenderer>().material;
        _textureQueue = new Queue<Texture2D>();
        
        foreach (var texture in Textures)
        {
            _textureQueue.Enqueue(texture);
        }
        
        // The first swap happens after SwapTime, then every SwapTime seconds after that.
        InvokeRepeating("NextTexture", SwapTime, SwapTime);
    }
    
    private void Update ()
    {
        // The offset grows without bound along U at UVSpeed units per second.
        _material.mainTextureOffset += Vector2.right * UVSpeed * Time.deltaTime;
    }
    
    private void NextTexture()
	{
	    var nextTexture = _textureQueue.Dequeue();

	    _material.mainTexture = nextTexture;

	    // Putting the texture back at the tail makes the textures loop in their array order.
	    _textureQueue.Enqueue(nextTexture);
	}
}
