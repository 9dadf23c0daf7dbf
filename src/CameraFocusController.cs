    /*
     * Moves and zooms the target orthographic camera to the CameraMarker that Live2DController
     * returns for a preset. This happens either instantly or with DOTween over the marker's move
     * duration. The last marker focused is remembered, so asking for the same marker again does
     * nothing. ResetCurrentMarker clears that memory so the next Focus applies again.
     */
    using DG.Tweening;
    using UnityEngine;
    
    public class CameraFocusController : MonoBehaviour
    {
        // Singleton
        public static CameraFocusController Instance { get; private set; }

        [SerializeField]
        private Camera targetCamera;

        private CameraMarker currentMarker;

        // Optional animation references
        private Tween moveTween;
        private Tween zoomTween;

        private void Awake()
        {
            Instance = this;
        }

        public void Focus(CameraPreset preset, bool immediate = false)
        {
            if (preset == CameraPreset.None)
            {
                return;
            }

            var marker = Live2DController.Instance.GetMarker(preset);

            if (marker == null)
            {
                return;
            }

            // Because of this check, a camera moved by other code is not brought back to the same
            // marker until ResetCurrentMarker is called.
            if (currentMarker == marker)
            {
                return;
            }

            currentMarker = marker;

            // Stop previous tweens
            targetCamera.transform.DOKill();
            // Together with the transform kill above, this cancels move and zoom tweens still
            // running, so a new focus never competes with an older one.
            targetCamera.DOKill();

            if (immediate)
            {
                targetCamera.transform.position = marker.transform.position;
                targetCamera.orthographicSize = marker.orthographicSize;
                return;
            }

            targetCamera.transform.DOMove(
                marker.transform.position,
                marker.moveDuration
            );

            targetCamera.DOOrthoSize(
                marker.orthographicSize,
                marker.moveDuration
            );
        }

        public void ResetCurrentMarker()
        {
            currentMarker = null;
        }
    }
