using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Emgu.CV.Structure;
using Guna.UI2.WinForms;
using MessageBox = System.Windows.Forms.MessageBox;
using Size = System.Drawing.Size;
using Emgu.CV;
using System.Reflection;

namespace CropMaster
{
    public partial class Form1 : Form
    {
        private CascadeClassifier faceCascade;
        private bool showAllThumbnails = true; // Flag to track the current mode

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        public Form1()
        {
            InitializeComponent();
            string cascadePath = LoadHaarCascadeFromResources();
            faceCascade = new CascadeClassifier(cascadePath);
            File.Delete(cascadePath);

        }

        private void brows_Button_Click(object sender, EventArgs e)
        {

            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                // Set initial directory if it's already set in the TextBox
                if (!string.IsNullOrWhiteSpace(guna2TextBox_rootDirPath.Text) && Directory.Exists(guna2TextBox_rootDirPath.Text))
                {
                    folderBrowserDialog.SelectedPath = guna2TextBox_rootDirPath.Text;
                }

                // Show the dialog
                DialogResult result = folderBrowserDialog.ShowDialog();

                // Check if a folder was selected
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                {
                    // Update the TextBox with the selected directory path
                    guna2TextBox_rootDirPath.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private async void LoadJpgThumbnails(string path)
        {
            foreach (PictureBox oldThumbnail in flowLayoutPanel_Thumbnails.Controls.OfType<PictureBox>().ToList())
            {
                oldThumbnail.Image?.Dispose();
                oldThumbnail.Dispose();
            }
            flowLayoutPanel_Thumbnails.Controls.Clear();

            // Extract the folder name from the path.
            string folderName = new DirectoryInfo(path).Name;

            // Remove numeric prefixes (e.g., "23_" in "23_fw2006004983_1_2")
            var match = System.Text.RegularExpressions.Regex.Match(folderName, @"^\d+_(.*)$");
            if (match.Success)
            {
                folderName = match.Groups[1].Value; // This is the updated folder name to be excluded
            }

            var validFiles = Directory.GetFiles(path, "*.jpg")
                                    .Where(file => Path.GetFileNameWithoutExtension(file) != folderName)
                                    .ToArray();

            // Files are split into groups of 10, and each group finishes before the next one
            // starts. For example, 25 files give groups of 10, 10 and 5. Within a group the files
            // run in parallel, so thumbnails from one group can appear in any order.
            int batchSize = 10; // Adjust as necessary for the number of files you expect to handle.
            var batches = validFiles.Select((file, index) => new { File = file, Index = index })
                 .GroupBy(x => x.Index / batchSize)
                 .Select(g => g.Select(x => x.File).ToList())
                 .ToList();


            foreach (var batch in batches)
            {
                await Task.Run(() =>
                {
                    Parallel.ForEach(batch, file =>
                    {
                        try
                        {
                            string txtFile = Path.ChangeExtension(file, ".txt");
                            Rectangle? cropRectangle = null;

                            // With no .txt file, or one that is empty or does not hold exactly
                            // four values, the crop stays null and the image is tagged
                            // "undetected".
                            if (File.Exists(txtFile))
                            {
                                string cropData = File.ReadAllText(txtFile);
                                if (!string.IsNullOrEmpty(cropData))
                                {
                                    string[] coordinates = cropData.Split(',');
                                    if (coordinates.Length == 4)
                                    {
                                        // The file holds corners, not a size, so width and height
                                        // are right minus left and bottom minus top. For example,
                                        // "80,160,880,560" becomes a rectangle at (80,160) of size
                                        // 800x400.
                                        cropRectangle = new Rectangle(
                                            int.Parse(coordinates[0]), int.Parse(coordinates[1]),
                                            int.Parse(coordinates[2]) - int.Parse(coordinates[0]),
                                            int.Parse(coordinates[3]) - int.Parse(coordinates[1]));
                                    }
                                }
                            }

                            var thumbnail = GenerateThumbnail(file, cropRectangle);
                            // The thumbnail is built on a worker thread, but the PictureBox must
                            // be created and added on the UI thread, so this part is marshalled
                            // through Invoke.
                            flowLayoutPanel_Thumbnails.Invoke(new MethodInvoker(() =>
                            {
                                var pictureBox = new PictureBox
                                {
                                    Image = thumbnail,
                                    SizeMode = PictureBoxSizeMode.Zoom,
                                    Width = 256,
                                    Height = 256,
                                    Tag = new ThumbnailTag { FilePath = file, DetectionStatus = cropRectangle.HasValue ? "detected" : "undetected" }
                                };
                                pictureBox.Click += PictureBox_Click;
                                flowLayoutPanel_Thumbnails.Controls.Add(pictureBox);
                            }));
                        }
                        catch (Exception ex)
                        {
                            // The photo is left out of the grid, so the user is told which one and why.
                            flowLayoutPanel_Thumbnails.Invoke(new MethodInvoker(() =>
                                MessageBox.Show($"{Path.GetFileName(file)} could not be shown: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                        }
                    });
                });
            }
        }


        /// <summary>
        /// Returns a new bitmap that does not depend on the source file once this method returns.
        /// With a crop, the bitmap is exactly the crop's size. Without one, it is a 100x100 solid
        /// red square that marks an image with no crop yet.
        /// </summary>
        private Image GenerateThumbnail(string imagePath, Rectangle? cropRectangle)
        {
            using (var img = Image.FromFile(imagePath))
            {
                Bitmap thumbnail;
                if (cropRectangle.HasValue)
                {
                    thumbnail = new Bitmap(cropRectangle.Value.Width, cropRectangle.Value.Height);
                    using (Graphics g = Graphics.FromImage(thumbnail))
                    {
                        // The source rectangle is in image pixels and the destination is the whole
                        // bitmap, so the crop is copied at 1:1 scale.
                        g.DrawImage(img, new Rectangle(0, 0, thumbnail.Width, thumbnail.Height), cropRectangle.Value, GraphicsUnit.Pixel);
                    }
                }
                else
                {
                    thumbnail = new Bitmap(100, 100);
                    using (Graphics g = Graphics.FromImage(thumbnail))
                    {
                        using (var brush = new SolidBrush(Color.Red))
                        {
                            g.FillRectangle(brush, 0, 0, thumbnail.Width, thumbnail.Height);
                        }
                    }
                }

                return thumbnail;
            }
        }





        /// <summary>
        /// Carried in each thumbnail's Tag. DetectionStatus is either "detected" or "undetected",
        /// and the filter and face detection compare against these exact strings.
        /// </summary>
        public class ThumbnailTag
        {
            public string FilePath { get; set; }
            public string DetectionStatus { get; set; }
        }

        private void PictureBox_Click(object sender, EventArgs e)
        {
            if (sender is PictureBox clickedPictureBox && clickedPictureBox.Tag is ThumbnailTag clickedThumbnailTag)
            {
                string filePath = clickedThumbnailTag.FilePath;
              
                
                Form cropForm = new Form
                {
                    Text = "Select Crop Area",
                    AutoScroll = true, // Enable scrolling
                    StartPosition = FormStartPosition.CenterScreen,
                    WindowState = FormWindowState.Normal,
                    Size = new Size(1920, 1080),
            BackColor = Color.FromArgb(64, 64, 64),
                    KeyPreview = true
                };
                // Create a panel to host the PictureBox with AutoScroll enabled
                Panel scrollablePanel = new Panel
                {
                    Dock = DockStyle.Fill,
                    AutoScroll = true // Enable scrolling
                };
                cropForm.Controls.Add(scrollablePanel);
                



                PictureBox picBoxFull = null;
                Rectangle cropRect = Rectangle.Empty;
                Size displayedSize = Size.Empty;
                Size originalSize = Size.Empty;
                try
                {



                    // Create a new PictureBox to display the full image without scrollbars
                    picBoxFull = new PictureBox
                    {
                        
                        SizeMode = PictureBoxSizeMode.Zoom,

                        Parent = scrollablePanel // Set the panel as the parent to get scrollbars
                    };

                    // Open the image file safely
                    try
                    {
                        // The image is copied into a new Bitmap inside the using block, so the
                        // file on disk is not held open while it is shown. Rotate and flip later
                        // save back to the same path.
                        using (var originalImage = Image.FromFile(filePath))
                        {
                            picBoxFull.Image = new Bitmap(originalImage);
                        }
                    }
                    catch (ArgumentException)
                    {
                        MessageBox.Show("The image could not be loaded. It may be corrupted or in an unsupported format.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    scrollablePanel.Controls.Add(picBoxFull);

                    FlowLayoutPanel buttonPanel = new FlowLayoutPanel
                    {
                        Dock = DockStyle.Top,
                        Height = 50,
                        BackColor = Color.FromArgb(64, 64, 64)
                    };
                    cropForm.Controls.Add(buttonPanel);

                    Button btnRotateLeft = new Button { Text = "Rotate Left", ForeColor = Color.White, Width = 150 };
                    Button btnRotateRight = new Button { Text = "Rotate Right", ForeColor = Color.White, Width = 150 };
                    Button btnFlipHorizontal = new Button { Text = "Flip Horizontal", ForeColor = Color.White, Width = 150 };
                    Button btnFlipVertical = new Button { Text = "Flip Vertical", ForeColor = Color.White, Width = 150 };
                    Button btnCropAndSave = new Button { Text = "Crop and Save", ForeColor = Color.White, Width = 150 };

                    buttonPanel.Controls.Add(btnRotateLeft);
                    buttonPanel.Controls.Add(btnRotateRight);
                    buttonPanel.Controls.Add(btnFlipHorizontal);
                    buttonPanel.Controls.Add(btnFlipVertical);
                    buttonPanel.Controls.Add(btnCropAndSave);

                    btnRotateLeft.Click += (s, args) => RotateImage(picBoxFull, -90, filePath);
                    btnRotateRight.Click += (s, args) => RotateImage(picBoxFull, 90, filePath);
                    btnFlipHorizontal.Click += (s, args) => FlipImage(picBoxFull, true, false, filePath);
                    btnFlipVertical.Click += (s, args) => FlipImage(picBoxFull, false, true, filePath);
                    btnCropAndSave.Click += (s, args) =>
                    {
                        // Saving happens only after a rectangle has been dragged. A click without
                        // dragging leaves the crop empty, so nothing is written and the form stays
                        // open.
                        if (cropRect != Rectangle.Empty)
                        {
                            WriteCoordinatesToFile(filePath, cropRect, picBoxFull.Image.Size, displayedSize);
                            clickedThumbnailTag.DetectionStatus = "detected";

                            // Update the thumbnail for the current image right after saving the crop coordinates
                            UpdateThumbnail(filePath, clickedPictureBox);

                            cropForm.Close();
                        }
                    };





                    // Obtain the original size of the image dynamically
                    originalSize = picBoxFull.Image.Size; // Get original size of the image from the PictureBox

                 


                    // Calculate the desired size for displaying the image in the form
                    Size desiredSize = new Size(originalSize.Width / 8, originalSize.Height / 8); // Adjust the scale factor here (8 for an eighth of the size)

                    picBoxFull.Size = desiredSize; // Resize the PictureBox to match the calculated desired size
                    picBoxFull.Location = new Point(0, 0); // Position the PictureBox at the top-left corner


                    // Set form size to fit the image size (considering the required scaling)
                    int paddingX = (int)(desiredSize.Width * 0.1); // Additional padding on the width
                    int paddingY = (int)(desiredSize.Height * 0.1); // Additional padding on the height
                    Size newSize = new Size(desiredSize.Width + paddingX, desiredSize.Height + paddingY);

                    cropForm.Size = newSize; // Set form size to fit the image size

                    // This must be taken after the PictureBox has been resized, because it is the
                    // divisor for the ratio used when saving.
                    displayedSize = picBoxFull.ClientSize; // Update to match the displayed image size




                    bool isMouseDown = false;
                    Point startPoint = Point.Empty;

                    picBoxFull.MouseDown += (s, args) =>
                    {
                        isMouseDown = true;
                        startPoint = args.Location;
                    };

                    picBoxFull.MouseMove += (s, args) =>
                    {
                        if (isMouseDown)
                        {
                            // Refresh clears the previous outline before the new one is drawn, so
                            // only the current rectangle is visible.
                            picBoxFull.Refresh();
                            Point endPoint = args.Location;
                            // The rectangle is normalised so that dragging in any direction gives
                            // a positive width and height.
                            cropRect = new Rectangle(
                                Math.Min(startPoint.X, endPoint.X),
                                Math.Min(startPoint.Y, endPoint.Y),
                                Math.Abs(startPoint.X - endPoint.X),
                                Math.Abs(startPoint.Y - endPoint.Y));
                            using (Graphics g = picBoxFull.CreateGraphics())
                            {
                                g.DrawRectangle(Pens.Red, cropRect);
                            }
                        }
                    };

                    picBoxFull.MouseUp += (s, args) =>
                    {
                        isMouseDown = false;
                    };

                    // KeyPreview is set on the form, so these shortcuts reach the form even when
                    // the PictureBox has focus. L and R rotate, H and V flip, and Space saves like
                    // the button.
                    cropForm.KeyDown += (s, args) =>
                    {
                        switch (args.KeyCode)
                        {
                            case Keys.L:
                                RotateImage(picBoxFull, -90, filePath);
                                break;
                            case Keys.R:
                                RotateImage(picBoxFull, 90, filePath);
                                break;
                            case Keys.V:
                                FlipImage(picBoxFull, false, true, filePath);
                                break;
                            case Keys.H:
                                FlipImage(picBoxFull, true, false, filePath);
                                break;
                            case Keys.Space:
                                if (cropRect != Rectangle.Empty)
                                {
                                    WriteCoordinatesToFile(filePath, cropRect, picBoxFull.Image.Size, displayedSize);
                                    clickedThumbnailTag.DetectionStatus = "detected";
                                    UpdateThumbnail(filePath, clickedPictureBox);
                                    cropForm.Close();
                                }
                                break;
                            default:
                                break;
                        }
                        args.Handled = true;
                    };

                    cropForm.FormClosing += (s, args) =>
                    {
                        if (picBoxFull.Image != null)
                        {
                            picBoxFull.Image.Dispose();
                        }
                    };

                    cropForm.ShowDialog();
                }
                finally
                {
                    picBoxFull?.Dispose(); // Dispose only if it was initialized
                    cropForm.Dispose();
                }
            }
        }


        /// <summary>
        /// Rotates by a quarter turn, so width and height swap, and the result is written over the
        /// image file at once.
        /// </summary>
        private void RotateImage(PictureBox pictureBox, float angle, string filePath)
        {
            if (pictureBox.Image != null)
            {
                Bitmap originalImage = new Bitmap(pictureBox.Image);

                // Create a new bitmap with appropriate dimensions for the rotated image
                Bitmap rotatedImage = new Bitmap(originalImage.Height, originalImage.Width);

                using (Graphics g = Graphics.FromImage(rotatedImage))
                {
                    // The drawing is moved to the centre of the new bitmap, rotated, and then
                    // moved back by half of the old image's size, so the rotated image fills the
                    // swapped bounds.
                    g.TranslateTransform(rotatedImage.Width / 2f, rotatedImage.Height / 2f);
                    g.RotateTransform(angle);
                    g.TranslateTransform(-rotatedImage.Height / 2f, -rotatedImage.Width / 2f);
                    g.DrawImage(originalImage, new Point(0, 0));
                }

                pictureBox.Image.Dispose(); // Dispose the original image
                pictureBox.Image = rotatedImage; // Set the new rotated image

                // Save the rotated image
                SaveImage(rotatedImage, filePath);

                originalImage.Dispose(); // Clean up the original image after saving
            }
        }

        /// <summary>
        /// The flipped image replaces the one on display and is also saved over the file.
        /// </summary>
        private void FlipImage(PictureBox pictureBox, bool flipH, bool flipV, string filePath)
        {
            if (pictureBox.Image != null)
            {
                // A 24-bit copy: libgdiplus leaves a 32-bit bitmap unflipped.
                Bitmap flippedImage = ((Bitmap)pictureBox.Image).Clone(new Rectangle(Point.Empty, pictureBox.Image.Size), System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                if (flipH) flippedImage.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
                // Rotate180FlipX gives the same result as a vertical flip.
                if (flipV) flippedImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);

                pictureBox.Image.Dispose();
                pictureBox.Image = flippedImage;

                // Save the flipped image
                SaveImage(flippedImage, filePath);
            }
        }


        private void SaveImage(Image image, string filePath)
        {
            // Save the image to the original path with any modifications
            image.Save(filePath, System.Drawing.Imaging.ImageFormat.Jpeg);
        }

        /// <summary>
        /// Rebuilds the grid thumbnail from the .txt file just written. It returns without a change
        /// if the file is missing or does not hold four values.
        /// </summary>
        private void UpdateThumbnail(string imagePath, PictureBox thumbnailPictureBox)
        {
            string txtFile = Path.ChangeExtension(imagePath, ".txt");
            if (!File.Exists(txtFile)) return; // No need to update if there's no crop data.

            string[] coordinates = File.ReadAllText(txtFile).Split(',');
            if (coordinates.Length != 4) return; // Ensure we have valid coordinates.

            int left = int.Parse(coordinates[0]);
            int top = int.Parse(coordinates[1]);
            int right = int.Parse(coordinates[2]);
            int bottom = int.Parse(coordinates[3]);

            // Generate a new thumbnail with the crop applied.
            Image newThumbnail = GenerateThumbnail(imagePath, new Rectangle(left, top, right - left, bottom - top));

            // Dispose the old image if it exists and assign the new thumbnail image.
            if (thumbnailPictureBox.InvokeRequired)
            {
                thumbnailPictureBox.Invoke(new MethodInvoker(() =>
                {
                    thumbnailPictureBox.Image?.Dispose();
                    thumbnailPictureBox.Image = newThumbnail;
                }));
            }
            else
            {
                thumbnailPictureBox.Image?.Dispose();
                thumbnailPictureBox.Image = newThumbnail;
            }
        }









        /// <summary>
        /// Converts a rectangle drawn on the shrunken preview back to pixel corners of the full
        /// image and stores them as "left,top,right,bottom" in a .txt file beside the photo. Both
        /// axes use the larger of the two ratios, at which the Zoom preview fits the whole image,
        /// after the margin that the preview leaves beside the image is taken off. For example, a
        /// 4000x3000 image shown at 500x375 gives a ratio of 8, so a drawn rectangle at (10,20) of
        /// size 100x50 is saved as "80,160,880,560".
        /// </summary>
        private void WriteCoordinatesToFile(string imagePath, Rectangle cropRect, Size originalSize, Size displayedSize)
        {
            // Calculate the ratio by which we need to scale the crop rectangle to match the original image
            float ratioX = (float)originalSize.Width / displayedSize.Width;
            float ratioY = (float)originalSize.Height / displayedSize.Height;
            float ratio = Math.Max(ratioX, ratioY);
            float marginX = (displayedSize.Width - originalSize.Width / ratio) / 2;
            float marginY = (displayedSize.Height - originalSize.Height / ratio) / 2;

            // Scale the crop rectangle coordinates according to the original image size
            int scaledStartX = (int)((cropRect.X - marginX) * ratio);
            int scaledStartY = (int)((cropRect.Y - marginY) * ratio);
            int scaledEndX = (int)((cropRect.X + cropRect.Width - marginX) * ratio);
            int scaledEndY = (int)((cropRect.Y + cropRect.Height - marginY) * ratio);

            // Write the scaled coordinates
            string cropCoords = $"{scaledStartX},{scaledStartY},{scaledEndX},{scaledEndY}";
            string textFilePath = Path.GetDirectoryName(imagePath) + "\\" + Path.GetFileNameWithoutExtension(imagePath) + ".txt";
            File.WriteAllText(textFilePath, cropCoords);
        }

        /// <summary>
        /// One button per subfolder, placed 40 pixels apart. Choosing one closes the list and loads
        /// that folder's thumbnails.
        /// </summary>
        private void DisplaySubfolderButtons(string[] subDirs)
        {
            Form subFoldersForm = new Form
            {
                Text = "Select a Subfolder",
                StartPosition = FormStartPosition.CenterScreen,
                WindowState = FormWindowState.Normal,
                Size = new Size(600, 400),
                AutoScroll = true
            };

            int offsetY = 20;
            foreach (var dir in subDirs)
            {
                Button btnDir = new Button
                {
                    Text = Path.GetFileName(dir),
                    Location = new Point(20, offsetY),
                    Width = 550,
                    Height = 30
                };

                btnDir.Click += (sender, e) =>
                {
                    subFoldersForm.Close();
                    LoadJpgThumbnails(dir);
                    label_dirName.Text = Path.GetFileName(dir); // Set the text to the folder name
                };

                subFoldersForm.Controls.Add(btnDir);
                offsetY += 40;
            }

            subFoldersForm.ShowDialog();
            subFoldersForm.Dispose();
        }




        private void DisplayJpgFolder(string rootPath)
        {
            LoadJpgThumbnails(rootPath);
            label_dirName.Text = Path.GetFileName(rootPath); // Set the text to the folder name
        }



        private void showCrop_Button_Click(object sender, EventArgs e)
        {
            string rootPath = guna2TextBox_rootDirPath.Text;
            if (!Directory.Exists(rootPath))
            {
                MessageBox.Show("The folder could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Check for subdirectories and store them in an array; empty if no subdirs
            string[] subDirs = Directory.GetDirectories(rootPath);
            // A root folder that has subfolders always goes through the subfolder picker. Only a
            // root without subfolders loads its own JPEGs directly.
            if (subDirs.Length > 0)
            {
                // clear memory
                GC.Collect();
                // If subdirectories exist, display buttons to select a subfolder to view
                DisplaySubfolderButtons(subDirs);

            }
            else
            {
                // clear memory
                GC.Collect();

                // If no subdirectories, directly display JPG thumbnails from the root
                DisplayJpgFolder(rootPath);

            }
        }

        private void flowLayoutPanel_Thumbnails_Paint(object sender, PaintEventArgs e)
        {

        }



        /// <summary>
        /// Hides or shows the grid and the toolbar controls together. When hidden, the window
        /// shrinks to a 30-pixel strip.
        /// </summary>
        private void UI_Button_Click(object sender, EventArgs e)
        {
            // Toggle visibility of the flowLayoutPanel
            bool isVisible = flowLayoutPanel_Thumbnails.Visible;

            // Set visibility of the flowLayoutPanel and other controls based on current state
            flowLayoutPanel_Thumbnails.Visible = !isVisible;
            guna2TextBox_rootDirPath.Visible = !isVisible;
            brows_Button.Visible = !isVisible;
            showCrop_Button.Visible = !isVisible;
            label_dirName.Visible = !isVisible;
            show_undetected.Visible = !isVisible;
            faceDetection_Button.Visible = !isVisible;

            if (!isVisible)
            {
                // If we're about to show the UI, adjust the form size to fit screen dimensions
                this.Size = new Size(1920, 1080); // Set the form size back to screen width and a reasonable height
            }
            else
            {
                // If we're about to hide the UI, shrink the form size
                this.Size = new Size(1920, 30); // Adjust height to prevent bouncing, minimum size to hide UI
            }
        }

        /// <summary>
        /// Each click switches between showing every thumbnail and showing only those still tagged
        /// "undetected".
        /// </summary>
        private void show_undetected_Click(object sender, EventArgs e)
        {
            showAllThumbnails = !showAllThumbnails; // Toggle the flag

            // Toggle between showing all or just undetected thumbnails
            foreach (Control control in flowLayoutPanel_Thumbnails.Controls)
            {
                // A thumbnail tagged "undetected" stays visible in both modes.
                if (control is PictureBox pictureBox && pictureBox.Tag is ThumbnailTag tag)
                {
                    bool isUndetected = tag.DetectionStatus == "undetected";
                    pictureBox.Visible = showAllThumbnails || isUndetected;
                }
            }
        }

        private async void faceDetection_Button_Click(object sender, EventArgs e)
        {

            int totalFilesProcessed = 0;
            int facesDetected = 0;
            int noFacesDetected = 0;
            // Only thumbnails still tagged "undetected" are processed, one at a time. Once a face
            // is found, the tag changes to "detected", so running this again skips that file.
            foreach (Control control in flowLayoutPanel_Thumbnails.Controls)
            {
                if (control is PictureBox pictureBox && pictureBox.Tag is ThumbnailTag tag)
                {
                    if (tag.DetectionStatus == "undetected")
                    {
                        totalFilesProcessed++;

                        // Detection runs off the UI thread. The PictureBox and its tag are updated
                        // only after each await returns to the UI context.
                        Rectangle[] detectedFaces = await Task.Run(() => DetectFaces(tag.FilePath));

                        // Ensure at least one face was detected
                        if (detectedFaces.Length != 0)
                        {
                            facesDetected++;
                            Rectangle faceRect = await Task.Run(() =>
                            {
                                Rectangle face = detectedFaces[0];

                                using (var image = new Bitmap(tag.FilePath))
                                {
                                    int imageWidth = image.Width;
                                    int imageHeight = image.Height;

                                    // Calculate the center of the face
                                    int centerX = (face.Left + face.Right) / 2;
                                    int centerY = (face.Top + face.Bottom) / 2;

                                    // Calculate the size to square the crop region around the face
                                    int faceSize = Math.Max(face.Width, face.Height) / 2;
                                    int paddingX = face.Width * 25 / 100;
                                    int paddingY = face.Height * 25 / 100;

                                    // Define the cropping rectangle ensuring it stays within image bounds
                                    int left = Math.Max(0, centerX - faceSize - paddingX);
                                    int right = Math.Min(imageWidth, centerX + faceSize + paddingX);
                                    int top = Math.Max(0, centerY - faceSize - paddingY);
                                    int bottom = Math.Min(imageHeight, centerY + faceSize + paddingY);

                                    return new Rectangle(left, top, right - left, bottom - top);
                                }
                            });

                            await Task.Run(() =>
                            {
                                // Written in the same "left,top,right,bottom" order that
                                // LoadJpgThumbnails and UpdateThumbnail parse.
                                string borderCoordinates = $"{faceRect.X},{faceRect.Y},{faceRect.Right},{faceRect.Bottom}";
                                File.WriteAllText(Path.ChangeExtension(tag.FilePath, ".txt"), borderCoordinates);
                            });

                            Image thumbnail = await Task.Run(() => GenerateThumbnail(tag.FilePath, faceRect));

                            pictureBox.Image?.Dispose();
                            pictureBox.Image = thumbnail;

                            tag.DetectionStatus = "detected";
                        }
                        else
                        {
                            noFacesDetected++;
                        }

                        flowLayoutPanel_Thumbnails.Invalidate();
                        flowLayoutPanel_Thumbnails.Update();
                    }
                }
            }
            MessageBox.Show(
        "Face Detection Report:\n" +
        $"Total Files Processed: {totalFilesProcessed}\n" +
        $"Faces Detected: {facesDetected}\n" +
        $"No Faces Detected: {noFacesDetected}",
        "Face Detection Report",
        MessageBoxButtons.OK,
        MessageBoxIcon.Information);
        }

        private Rectangle[] DetectFaces(string imagePath)
        {
            using (var image = new Image<Bgr, byte>(imagePath))
            using (var gray = image.Convert<Gray, byte>()) // Convert to grayscale
            {
                // The image is scanned at scales 1.1 apart, a face needs 5 overlapping hits, and
                // faces smaller than 30x30 pixels are ignored.
                return faceCascade.DetectMultiScale(gray, 1.1, 5, new Size(30, 30));
            }

        }

        /// <summary>
        /// CascadeClassifier is given a file path here, so the embedded cascade XML is copied into
        /// a new temporary file and that path is returned. If the resource is missing, this throws
        /// and lists the resource names that do exist.
        /// </summary>
        private string LoadHaarCascadeFromResources()
        {
            var assembly = Assembly.GetExecutingAssembly();
            string resourceName = "CropMaster.Resources.haarcascade_frontalface_default.xml";

            var resources = assembly.GetManifestResourceNames(); // Debugging: List all resource names

            Console.WriteLine("Resources:");
            foreach (var resource in resources)
                Console.WriteLine(resource);  // Debugging output

            string tempPath = Path.GetTempFileName();

            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new Exception($"Resource {resourceName} not found. Available resources: {string.Join(", ", resources)}");

                using (var file = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
                    stream.CopyTo(file);
            }

            return tempPath;
        }




    }
}
