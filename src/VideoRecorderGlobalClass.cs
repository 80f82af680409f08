/*
 * Holds recording state and settings in static fields behind plain get/set properties, so every
 * caller in the add-in shares one copy with no validation or locking. Compressed starts true and
 * VideoCodecIsSet starts false, while the other flags default to false.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;

namespace SCExplode
{
    internal class VideoRecorderGlobalClass
    {
        private static bool isRecording;
        internal static bool IsRecording
        {
            get { return isRecording; }
            set { isRecording = value; }
        }
        private static bool firstTime;
        internal static bool FirstTime
        {
            get { return firstTime; }
            set { firstTime = value; }
        }
        /// <summary>
        /// Starts true, so readers see true until something sets it to false.
        /// </summary>
        private static bool compressed = true;
        internal static bool Compressed
        {
            get { return compressed; }
            set { compressed = value; }
        }
        private static bool videoCodecIsSet = false;

        internal static bool VideoCodecIsSet
        {
            get { return videoCodecIsSet; }
            set { videoCodecIsSet = value; }
        }
        /// <summary>
        /// Null until a caller assigns it, so code that reads it must check or set it first.
        /// </summary>
        private static VideoCapture videoCapture;
        internal static VideoCapture VideoCapture
        {
            get { return videoCapture; }
            set { videoCapture = value; }
        }
        private static VideoCodec videoCodec;
        internal static VideoCodec VideoCodec
        {
            get { return videoCodec; }
            set { videoCodec = value; }
        }
        /// <summary>
        /// Null until assigned; no path check happens here.
        /// </summary>
        private static string filePath;
        internal static string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        /// <summary>
        /// Holds the enum's zero value until assigned.
        /// </summary>
        private static AnimationType animationType;
        internal static AnimationType AnimationType
        {
            get { return animationType; }
            set { animationType = value; }
        }
    }
}
