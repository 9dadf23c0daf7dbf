    /*
     * Scene marker holding a preset's camera position, orthographic size and move time.
     */
    using UnityEngine;
    
    public class CameraMarker : MonoBehaviour
    {
        public CameraPreset preset;

        public float orthographicSize = 5f;

        public float moveDuration = 0.4f;
    }
