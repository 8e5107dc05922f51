/*
 * Checks that ShotInfo returns the values given to its constructor and never reports ready. Also
 * checks that a new CameraViewModel starts with empty collections, null or empty strings and every
 * option set to true. Last, it checks that PropertyChanged fires only when a value actually
 * changes.
 */
using System.Collections.Generic;
using Configuration;
using eq;
using Imaging.Viewer;
using Xunit;

namespace Tests
{
    public class ViewerTests
    {
        [Fact]
        public void ShotInfo_HoldsValuesAndIsNotReady()
        {
            ShotInfo shot = new ShotInfo("shot", "shot.trj", "note");
            // The parameterless constructor leaves name, path and note null.
            ShotInfo empty = new ShotInfo();

            Assert.Equal("shot", shot.GetName());
            Assert.Equal("shot.trj", shot.GetPath());
            Assert.Equal("note", shot.GetNote());
            // IsReady is false even when all three values are set.
            Assert.False(shot.IsReady());
            Assert.Null(empty.GetName());
            Assert.Null(empty.GetPath());
            Assert.Null(empty.GetNote());
            Assert.False(empty.IsReady());
        }

        [Fact]
        public void CameraViewModel_HasDefaults()
        {
            CameraViewModel model = new CameraViewModel();

            Assert.Empty(model.GetFrames());
            Assert.Empty(model.Cameras);
            Assert.Null(model.GetTrajectory());
            Assert.Null(model.FilePath);
            Assert.Equal("", model.JpgFilePath);
            Assert.Equal("", model.CurrentCamera);
            Assert.Null(model.ForcedCamera);
            Assert.True(model.ShowCameraVectors);
            Assert.True(model.CenterView);
            Assert.True(model.ForceCamera);
            Assert.True(model.ShowTrajectory);
        }

        [Fact]
        public void CameraViewModel_NotifiesOncePerRealChange()
        {
            CameraViewModel model = new CameraViewModel();
            List<string> raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            Camera camera = new Camera();

            // The second pass assigns the same values again, so no further events are added. That
            // leaves five names in assignment order, with ForcedCamera counted once for its change
            // from null to the camera.
            for (int i = 0; i < 2; i++)
            {
                model.ShowCameraVectors = false;
                model.CenterView = false;
                model.ForceCamera = false;
                model.ShowTrajectory = false;
                model.ForcedCamera = camera;
            }

            Assert.Equal(new string[] { "ShowCameraVectors", "CenterView", "ForceCamera", "ShowTrajectory", "ForcedCamera" }, raised);
            // Assert.Same requires the property to return the exact instance that was assigned.
            Assert.Same(camera, model.ForcedCamera);
        }
    }
}
