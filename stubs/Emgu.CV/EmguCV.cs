// Stands in for Emgu.CV, which NuGet does not serve here: the members Form1 calls, handing the
// work on to OpenCV through OpenCvSharp4.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Emgu.CV.Structure;
using OpenCvSharp;

namespace Emgu.CV.Structure
{
    public struct Bgr
    {
    }

    public struct Gray
    {
    }
}

namespace Emgu.CV
{
    /// <summary>
    /// An image held as an OpenCV matrix, in colour (Bgr) or grey (Gray).
    /// </summary>
    public class Image<TColor, TDepth> : IDisposable
    {
        internal readonly Mat Mat;

        /// <summary>
        /// Reads a colour photo. GDI+ decodes it: OpenCV's own JPEG reader fails in a process that
        /// has loaded libgdiplus, whose libjpeg takes the place of the one inside OpenCV.
        /// </summary>
        public Image(string fileName)
        {
            if (typeof(TColor) != typeof(Bgr))
                throw new NotSupportedException("Only Bgr photos are read.");
            using (var bitmap = new Bitmap(fileName))
            {
                BitmapData data = bitmap.LockBits(new Rectangle(System.Drawing.Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    using (Mat pixels = Mat.FromPixelData(bitmap.Height, bitmap.Width, MatType.CV_8UC3, data.Scan0, data.Stride))
                        Mat = pixels.Clone();
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
            }
        }

        private Image(Mat mat)
        {
            Mat = mat;
        }

        public Image<TOtherColor, TOtherDepth> Convert<TOtherColor, TOtherDepth>()
        {
            if (typeof(TColor) != typeof(Bgr) || typeof(TOtherColor) != typeof(Gray))
                throw new NotSupportedException("Only Bgr to Gray is supported.");
            var gray = new Mat();
            Cv2.CvtColor(Mat, gray, ColorConversionCodes.BGR2GRAY);
            return new Image<TOtherColor, TOtherDepth>(gray);
        }

        public void Dispose()
        {
            Mat.Dispose();
        }
    }

    /// <summary>
    /// A Haar cascade read from an XML file, searched over grey images.
    /// </summary>
    public class CascadeClassifier : IDisposable
    {
        private readonly OpenCvSharp.CascadeClassifier classifier;

        public CascadeClassifier(string fileName)
        {
            classifier = new OpenCvSharp.CascadeClassifier(fileName);
            if (classifier.Empty())
                throw new ArgumentException("The cascade could not be read: " + fileName);
        }

        public Rectangle[] DetectMultiScale(Image<Gray, byte> image, double scaleFactor, int minNeighbors, System.Drawing.Size minSize)
        {
            return classifier.DetectMultiScale(image.Mat, scaleFactor, minNeighbors, minSize: new OpenCvSharp.Size(minSize.Width, minSize.Height))
                .Select(r => new Rectangle(r.X, r.Y, r.Width, r.Height))
                .ToArray();
        }

        public void Dispose()
        {
            classifier.Dispose();
        }
    }
}
