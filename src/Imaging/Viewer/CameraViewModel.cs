/*
 * View-model for a camera viewer: it holds the frame list, trajectory, camera list, file paths and
 * four display toggles plus a forced camera. The five settable properties write their field and
 * call OnPropertyChanged only when the new value differs, so bound listeners hear of real changes
 * only. Frames, trajectory, cameras, paths and the current camera name have no setters, and
 * changes to the returned lists raise no event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using dv;
using dw;
using eq;
using u;

namespace Imaging.Viewer
{
    internal class CameraViewModel : INotifyPropertyChanged
    {
        private List<FrameInfo> frames;

        private TrajectoryData trajectory;

        private List<Camera> cameras;

        private string filePath;

        private string jpgFilePath;

        private string currentCamera;

        private bool showCameraVectors;

        private Camera forcedCamera;

        private bool centerView;

        private bool forceCamera;

        private bool showTrajectory;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns the live list, not a copy, so callers' edits show up here without any
        /// PropertyChanged notice.
        /// </summary>
        public List<FrameInfo> GetFrames()
        {
            return frames;
        }

        public TrajectoryData GetTrajectory()
        {
            return trajectory;
        }

        public List<Camera> Cameras
        {
            get
            {
                return cameras;
            }
        }

        public string FilePath
        {
            get
            {
                return filePath;
            }
        }

        public string JpgFilePath
        {
            get
            {
                return jpgFilePath;
            }
        }

        public string CurrentCamera
        {
            get
            {
                return currentCamera;
            }
        }

        public bool ShowCameraVectors
        {
            get
            {
                return showCameraVectors;
            }
            set
            {
                // Skipping equal values keeps a repeated set of the same value from firing another
                // notification.
                if (value != showCameraVectors)
                {
                    showCameraVectors = value;
                    // The string must match the property name exactly, or listeners keyed on that
                    // name never see the change.
                    OnPropertyChanged("ShowCameraVectors");
                }
            }
        }

        public Camera ForcedCamera
        {
            get
            {
                return forcedCamera;
            }
            set
            {
                // Uses Camera's != operator, so assigning the same instance again raises nothing.
                if (value != forcedCamera)
                {
                    forcedCamera = value;
                    OnPropertyChanged("ForcedCamera");
                }
            }
        }

        public bool CenterView
        {
            get
            {
                return centerView;
            }
            set
            {
                if (value != centerView)
                {
                    centerView = value;
                    OnPropertyChanged("CenterView");
                }
            }
        }

        public bool ForceCamera
        {
            get
            {
                return forceCamera;
            }
            set
            {
                if (value != forceCamera)
                {
                    forceCamera = value;
                    OnPropertyChanged("ForceCamera");
                }
            }
        }

        public bool ShowTrajectory
        {
            get
            {
                return showTrajectory;
            }
            set
            {
                if (value != showTrajectory)
                {
                    showTrajectory = value;
                    OnPropertyChanged("ShowTrajectory");
                }
            }
        }

        /// <summary>
        /// Starts with empty lists and empty strings and all four toggles on; trajectory, filePath
        /// and forcedCamera stay null until set elsewhere.
        /// </summary>
        public CameraViewModel()
        {
            frames = new List<FrameInfo>();
            currentCamera = "";
            jpgFilePath = "";
            cameras = new List<Camera>();
            showCameraVectors = true;
            centerView = true;
            forceCamera = true;
            showTrajectory = true;
        }

        [Notify]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first means a listener removed between the null test and the
            // call can't cause a NullReferenceException.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
