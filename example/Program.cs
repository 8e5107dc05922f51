/*
 * Reads a binary index file as a run of back-to-back entries and prints each one, then reads one
 * trajectory record from a second file and prints its fields. The record's label, the trajectory
 * path and an optional note are put into a ShotInfo, which is printed as well. Last, it creates a
 * CameraViewModel, prints its defaults and logs each PropertyChanged event raised as its options
 * are set. The exit code is 2 for bad arguments, 1 for a malformed index and 0 otherwise.
 */
using System;
using System.IO;
using Configuration;
using eq;
using Imaging.Viewer;
using Index;
using Storage.Binary;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Both file paths are required and the note is optional, so fewer than two arguments
            // prints usage and returns 2.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- INDEX_FILE TRAJECTORY_FILE [NOTE]");
                return 2;
            }

            using (BinaryReader reader = new BinaryReader(File.OpenRead(args[0])))
            {
                try
                {
                    // The index has no entry count, so entries are read until the position reaches
                    // the stream length. Each entry is 28 bytes (two int16 versions, a 16-byte
                    // name, a uint64 offset), so a trailing 20-byte fragment makes ReadFrom throw
                    // an ArgumentException, which is reported with exit code 1.
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        IndexEntry entry = IndexEntry.ReadFrom(reader);
                        Console.WriteLine("entry {0} {1}.{2} at {3}", entry.name, entry.majorVersion, entry.minorVersion, entry.offset);
                    }
                }
                catch (ArgumentException e)
                {
                    Console.Error.WriteLine("error: " + e.Message);
                    return 1;
                }
            }

            TrajectoryRecord record;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(args[1])))
            {
                record = TrajectoryRecord.ReadFrom(reader);
            }
            Console.WriteLine("version {0}, flags {1}, kind {2}, {3}x{4}, {5} frames, {6} points", record.version, record.flags, record.kind, record.width, record.height, record.frameCount, record.pointCount);
            // The samples array is joined with spaces; for example, 1.5, 2.5 and 3.5 print as "1.5
            // 2.5 3.5".
            Console.WriteLine("samples {0}", string.Join(" ", record.samples));
            Console.WriteLine("bounds x {0} to {1}, y {2} to {3}", record.minX, record.maxX, record.minY, record.maxY);
            Console.WriteLine("label {0}, channel {1}, mode {2}, stride {3}, timestamp {4}", record.label, record.channel, record.mode, record.stride, record.timestamp);
            Console.WriteLine("data offset {0}, data length {1}, exposure {2}", record.GetDataOffset(), record.GetDataLength(), record.exposure);

            // When no third argument is given, the note is null.
            ShotInfo shot = new ShotInfo(record.label, args[1], args.Length > 2 ? args[2] : null);
            Console.WriteLine("shot {0}, path {1}, note {2}, ready {3}", shot.GetName(), shot.GetPath(), shot.GetNote(), shot.IsReady());

            CameraViewModel model = new CameraViewModel();
            Console.WriteLine("viewer: {0} frames, {1} cameras, file '{2}', jpg '{3}', camera '{4}'", model.GetFrames().Count, model.Cameras.Count, model.FilePath, model.JpgFilePath, model.CurrentCamera);
            Console.WriteLine("options: vectors {0}, center {1}, force {2}, trajectory {3}", model.ShowCameraVectors, model.CenterView, model.ForceCamera, model.ShowTrajectory);
            // The handler is attached after the defaults are printed, so only the assignments
            // below are logged.
            model.PropertyChanged += (sender, e) => Console.WriteLine("changed " + e.PropertyName);
            // Each option is set to false twice. Since the model notifies only on a real change,
            // each of the four names is printed once and the second pass prints nothing.
            for (int i = 0; i < 2; i++)
            {
                model.ShowCameraVectors = false;
                model.CenterView = false;
                model.ForceCamera = false;
                model.ShowTrajectory = false;
            }
            // ForcedCamera starts as null, so assigning a new Camera logs "changed ForcedCamera".
            model.ForcedCamera = new Camera();
            return 0;
        }
    }
}
