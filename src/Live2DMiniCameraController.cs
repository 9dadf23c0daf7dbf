    /*
     * Points a mini camera at Live2D camera markers and cycles through a configured preset list.
     * Focus stores the preset, syncs the list index to it, and calls Refresh. Refresh asks the
     * assigned Live2DController for that preset's marker and copies its x/y position and
     * orthographic size. NextFocus and PreviousFocus step through the list with wrap-around. While
     * enabled, Refresh also runs on the model-changed event so the view follows a new model.
     */
    using System.Collections.Generic;
    using UnityEngine;
    
    public class Live2DMiniCameraController : MonoBehaviour
    {
        [SerializeField]
        private Camera miniCamera;
        
        [SerializeField]
        private Live2DController live2D;

        [SerializeField]
        private List<CameraPreset> presetList
            = new List<CameraPreset>();

        private CameraPreset currentPreset
            = CameraPreset.MinFace;

        /// <summary>
        /// Position of currentPreset in presetList, or 0 when it is not listed; kept in step by
        /// SyncCurrentIndex.
        /// </summary>
        private int currentIndex;

        private void Start()
        {
            if (presetList.Count == 0)
            {
                return;
            }
            currentIndex = 0;
            Focus(presetList[currentIndex]);
        }

        public void Focus(CameraPreset type)
        {
            currentPreset = type;

            SyncCurrentIndex();

            Refresh();
        }

        public void NextFocus()
        {
            if (presetList.Count == 0)
            {
                return;
            }

            currentIndex++;

            // Wraps past the end: with 3 presets, index 2 steps to 0.
            if (currentIndex >= presetList.Count)
            {
                currentIndex = 0;
            }

            Focus(presetList[currentIndex]);
        }

        public void PreviousFocus()
        {
            if (presetList.Count == 0)
            {
                return;
            }

            currentIndex--;

            // Wraps before the start: with 3 presets, index 0 steps back to 2.
            if (currentIndex < 0)
            {
                currentIndex = presetList.Count - 1;
            }

            Focus(presetList[currentIndex]);
        }

        public void Refresh()
        {
            var marker = live2D.GetMarker(currentPreset);

            // With no marker for the preset, the camera stays where it was.
            if (marker == null)
            {
                return;
            }

            ApplyMarker(marker);
        }

        private void ApplyMarker(CameraMarker marker)
        {
            var pos = marker.transform.position;

            // Keeps this object's own z, so only x and y follow the marker.
            pos.z = transform.position.z;

            transform.position = pos;

            miniCamera.orthographicSize =
                marker.orthographicSize;
        }

        private void SyncCurrentIndex()
        {
            int index = presetList.IndexOf(currentPreset);

            // A preset that is not listed is still shown, but the index resets to 0, so NextFocus
            // then moves to index 1.
            if (index >= 0)
            {
                currentIndex = index;
            }
            else
            {
                // If current preset does not exist in list,
                // fallback to the first preset.
                currentIndex = 0;
            }
        }

        private void OnEnable()
        {
            // Paired with the removal in OnDisable so the handler is never added twice.
            live2D.OnModelChanged += Refresh;
        }

        private void OnDisable()
        {
            live2D.OnModelChanged -= Refresh;
        }
    }
