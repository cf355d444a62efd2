/*
 * Resolves the per-user working folders under the roaming application-data folder and creates each
 * one on first access, so every call returns a folder that exists. GetTempDir nests inside
 * GetUserDataDir, and TempSdfPath points to temp.sdf inside the temp folder.
 */
using System;
using System.IO;

namespace ConverterLib
{
    public static class Common
    {
        public static string GetUserDataDir()
        {
            string dataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            dataDir = Path.Combine(dataDir, @"Converter");
            if (!Directory.Exists(dataDir))
            {
                // Created once; later calls find the folder and return the same path.
                Directory.CreateDirectory(dataDir);
            }
            return dataDir;
        }

        /// <summary>
        /// Get temporary directory
        /// </summary>
        public static string GetTempDir()
        {
            string dataDir = Path.Combine(GetUserDataDir(), "temp");
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            return dataDir;
        }

        /// <summary>
        /// Path to temporarry working SDF file
        /// </summary>
        public static string TempSdfPath
        {
            get
            {
                // Only the folder is created here; the file itself is not.
                return Path.Combine(GetTempDir(), "temp.sdf");
            }
        }
    }
}
