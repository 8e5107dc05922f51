/*
 * Holds a shot's name, path and note as object fields and returns them through getters that cast
 * back to string with "as", so a value that isn't a string reads as null.
 */
namespace Configuration
{
    public class ShotInfo
    {
        private bool ready;

        private object name;

        private object path;

        private object note;

        public ShotInfo(string name, string path, string note)
        {
            this.name = name;
            this.path = path;
            this.note = note;
            ready = false;
        }

        /// <summary>
        /// Leaves every field at its default: the getters return null and IsReady returns false.
        /// </summary>
        public ShotInfo()
        {
        }

        public bool IsReady()
        {
            return ready;
        }

        public string GetName()
        {
            return name as string;
        }

        public string GetPath()
        {
            return path as string;
        }

        public string GetNote()
        {
            return note as string;
        }
    }
}
