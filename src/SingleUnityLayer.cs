using System;
using UnityEngine;

namespace Database.Common.Constants
{
    /// <summary>
    /// One layer picked in the inspector.
    /// </summary>
    [Serializable]
    public class SingleUnityLayer
    {
        [SerializeField]
        private int _layerIndex;

        public int LayerIndex { get { return _layerIndex; } }
    }
}
