/*
 * Drives each feature of the program through a real Form1 on Ui's shared UI thread. The tests
 * click buttons, raise input events and answer the modal windows the form opens. Each test builds
 * its photos in a fresh temporary folder and registers an answer for any modal window before the
 * action that opens it. It then checks the text files written beside the photos, the thumbnails'
 * tags and images, and the state of the controls. A crop file holds left,top,right,bottom in
 * full-size photo pixels, so its width is the third number minus the first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CropMaster.Tests
{
    /// <summary>One test for each job of the program, through Form1 as Program starts it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartLoadsTheCascadeAndShowsTheToolbar()
        {
            Ui.Run(form =>
            {
                // Run builds and shows the form before the test body runs, so the cascade must
                // already be loaded by then.
                Assert.NotNull(Ui.Get<object>(form, "faceCascade"));
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                // Each name is passed as the assertion message, so a failure names the hidden
                // toolbar control.
                foreach (string name in new[] { "guna2TextBox_rootDirPath", "brows_Button", "showCrop_Button", "show_undetected",
                    "faceDetection_Button", "label_dirName", "UI_Button", "guna2ControlBox_min", "guna2ControlBox_Close" })
                {
                    Assert.True(Ui.Get<Control>(form, name).Visible, name);
                }
            });
        }

        [Fact]
        public void BrowseStartsAtTheTypedPathAndPutsTheChosenFolderInThePathBox()
        {
            string root = Ui.TempFolder("root");
            // The chosen folder lies inside root, so the test can tell the folder the dialog
            // started at from the folder it returns.
            string chosen = Directory.CreateDirectory(Path.Combine(root, "chosen")).FullName;
            Ui.Run(form =>
            {
                var pathBox = Ui.Get<Control>(form, "guna2TextBox_rootDirPath");
                pathBox.Text = root;
                string startedAt = null;
                // Registered before the click because the dialog's modal loop keeps PerformClick
                // from returning; the answer runs from a timer tick inside that loop. The browse
                // window keeps its FolderBrowserDialog in the private owner field, which is how
                // the test reads and sets SelectedPath.
                Ui.Answer("Browse For Folder", window =>
                {
                    var dialog = Ui.Get<FolderBrowserDialog>(window, "owner");
                    startedAt = dialog.SelectedPath;
                    dialog.SelectedPath = chosen;
                    // Pressing OK ends the modal loop and lets PerformClick return, so the asserts
                    // below see the result.
                    window.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                });
                Ui.Get<Button>(form, "brows_Button").PerformClick();
                Assert.Equal(root, startedAt);
                Assert.Equal(chosen, pathBox.Text);
            });
        }

        [Fact]
        public void ShowCropOffersEachSubfolderAndLoadsTheChosenOne()
        {
            string root = Ui.TempFolder("root");
            // Two subfolders, one holding two photos, so the picker has two choices and the chosen
            // folder's photos can be told apart by name.
            Ui.Photo(Directory.CreateDirectory(Path.Combine(root, "first")).FullName, "a.jpg", 80, 40);
            string second = Directory.CreateDirectory(Path.Combine(root, "second")).FullName;
            Ui.Photo(second, "b.jpg", 80, 40);
            Ui.Photo(second, "c.jpg", 80, 40);
            Ui.Run(form =>
            {
                string said = null;
                // The path box is still empty, so Show Crop must report the missing folder instead
                // of opening the picker.
                Ui.Answer("Error", box => { said = Ui.Get<string>(box, "msgbox_text"); box.Close(); });
                Ui.Get<Button>(form, "showCrop_Button").PerformClick();
                Assert.Equal("The folder could not be found.", said);

                string[] offered = null;
                Ui.Answer("Select a Subfolder", picker =>
                {
                    offered = picker.Controls.OfType<Button>().Select(b => b.Text).OrderBy(t => t).ToArray();
                    picker.Controls.OfType<Button>().First(b => b.Text == "second").PerformClick();
                });
                // Root holds only subfolders, so Show Crop opens the picker answered above, and
                // Load waits for the two thumbnails from second.
                PictureBox[] thumbnails = Ui.Load(form, root, 2);
                // The names are sorted before comparing because the order of the picker's buttons
                // is not part of the check.
                Assert.Equal(new[] { "first", "second" }, offered);
                Assert.Equal("second", Ui.Get<Label>(form, "label_dirName").Text);
                Assert.Equal(new[] { "b.jpg", "c.jpg" }, thumbnails.Select(t => Path.GetFileName(Ui.TagOf(t).FilePath)).OrderBy(n => n));
            });
        }

        [Fact]
        public void CropAndSaveWritesTheFullSizeRectangleAndRefreshesTheThumbnail()
        {
            string folder = Ui.TempFolder("photos");
            // An 800x400 photo is shown at an eighth in the editor preview. The drag from (10,5)
            // to (60,30) therefore becomes 80,40 to 480,240 in photo pixels, and the refreshed
            // thumbnail is the 400x200 crop.
            string photo = Ui.Photo(folder, "a.jpg", 800, 400);
            Ui.Run(form =>
            {
                PictureBox thumbnail = Ui.Load(form, folder, 1)[0];
                Form editor = null;
                Ui.Answer("Select Crop Area", window =>
                {
                    editor = window;
                    Ui.Drag(window, new Point(10, 5), new Point(60, 30));
                    Ui.EditorButton(window, "Crop and Save").PerformClick();
                });
                // A thumbnail click opens the editor modally, so Raise returns only after the
                // answer above has cropped and closed it.
                Ui.Raise(thumbnail, "OnClick", EventArgs.Empty);
                Assert.Equal("80,40,480,240", File.ReadAllText(Path.ChangeExtension(photo, ".txt")));
                Assert.Equal(new Size(400, 200), thumbnail.Image.Size);
                Assert.Equal("detected", Ui.TagOf(thumbnail).DetectionStatus);
                // Either state counts as closed, because closing a form shown with ShowDialog
                // hides it without disposing it.
                Assert.True(editor.IsDisposed || !editor.Visible);
            });
        }

        [Fact]
        public void FlipsByKeyAndButtonAreSavedAtOnce()
        {
            string folder = Ui.TempFolder("photos");
            // The red top-left quarter on blue lets the test read each flip back from the file on
            // disk.
            string photo = Ui.Photo(folder, "a.jpg", 80, 40);
            Ui.Run(form =>
            {
                PictureBox thumbnail = Ui.Load(form, folder, 1)[0];
                Ui.Answer("Select Crop Area", editor =>
                {
                    // H flips across the vertical axis, moving the red quarter from top-left to
                    // top-right. Each check reads the file, so every flip must be saved before the
                    // next key.
                    Ui.Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.H));
                    Assert.Equal("top-right", Ui.RedQuarter(photo));
                    Ui.Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.V));
                    Assert.Equal("bottom-right", Ui.RedQuarter(photo));
                    // The buttons continue from the key results: Flip Horizontal takes
                    // bottom-right to bottom-left, Flip Vertical takes it back to top-left, and
                    // the preview must match the file.
                    Ui.EditorButton(editor, "Flip Horizontal").PerformClick();
                    Assert.Equal("bottom-left", Ui.RedQuarter(photo));
                    Ui.EditorButton(editor, "Flip Vertical").PerformClick();
                    Assert.Equal("top-left", Ui.RedQuarter(photo));
                    Assert.Equal("top-left", Ui.RedQuarter(Ui.Preview(editor).Image));
                    // Closing without a crop ends the modal loop, so the click below returns.
                    editor.Close();
                });
                Ui.Raise(thumbnail, "OnClick", EventArgs.Empty);
            });
        }

        [Fact]
        public void ShowUndetectedSwitchesBetweenAllAndTheUndetected()
        {
            string folder = Ui.TempFolder("photos");
            Ui.Photo(folder, "detected.jpg", 80, 40);
            // Only detected.jpg has a crop file, which gives one thumbnail of each status.
            File.WriteAllText(Path.Combine(folder, "detected.txt"), "0,0,40,20");
            Ui.Photo(folder, "undetected.jpg", 80, 40);
            Ui.Run(form =>
            {
                PictureBox[] thumbnails = Ui.Load(form, folder, 2);
                PictureBox detected = thumbnails.First(t => Ui.TagOf(t).DetectionStatus == "detected");
                PictureBox undetected = thumbnails.First(t => Ui.TagOf(t).DetectionStatus == "undetected");
                var filter = Ui.Get<Button>(form, "show_undetected");
                // The first click hides the thumbnails tagged detected; the second click shows all
                // of them again.
                filter.PerformClick();
                Assert.False(detected.Visible);
                Assert.True(undetected.Visible);
                filter.PerformClick();
                Assert.True(detected.Visible);
                Assert.True(undetected.Visible);
            });
        }

        [Fact]
        public void AutoDetectionCropsTheFaceAndReports()
        {
            string folder = Ui.TempFolder("photos");
            string face = Path.Combine(folder, "face.jpg");
            // messi5.jpg from the OpenCV examples holds one face and the drawn photo holds none,
            // so one of the two photos is detected.
            File.Copy("/usr/share/doc/opencv-doc/examples/data/messi5.jpg", face);
            string plain = Ui.Photo(folder, "plain.jpg", 400, 300);
            Ui.Run(form =>
            {
                PictureBox[] thumbnails = Ui.Load(form, folder, 2);
                // Detect presses the button, waits for the report window and returns the lines
                // under its heading.
                Assert.Equal(new[] { "Total Files Processed: 2", "Faces Detected: 1", "No Faces Detected: 1" }, Ui.Detect(form));

                string[] corners = File.ReadAllText(Path.ChangeExtension(face, ".txt")).Split(',');
                int[] c = corners.Select(int.Parse).ToArray();
                // With corners read as left,top,right,bottom, equal differences mean the saved
                // crop is square.
                Assert.Equal(c[2] - c[0], c[3] - c[1]);
                PictureBox faceThumbnail = thumbnails.First(t => Ui.TagOf(t).FilePath == face);
                Assert.Equal(new Size(c[2] - c[0], c[3] - c[1]), faceThumbnail.Image.Size);
                Assert.Equal("detected", Ui.TagOf(faceThumbnail).DetectionStatus);
                // A photo with no face gets no crop file and stays undetected.
                Assert.False(File.Exists(Path.ChangeExtension(plain, ".txt")));

                // The second run counts only the photo still without a crop file; the face photo
                // now has one and is left out.
                Assert.Equal(new[] { "Total Files Processed: 1", "Faces Detected: 0", "No Faces Detected: 1" }, Ui.Detect(form));
            });
        }

        [Fact]
        public void UiButtonShrinksToAStripAndBack()
        {
            Ui.Run(form =>
            {
                var grid = Ui.Get<Control>(form, "flowLayoutPanel_Thumbnails");
                var pathBox = Ui.Get<Control>(form, "guna2TextBox_rootDirPath");
                var uiButton = Ui.Get<Button>(form, "UI_Button");
                // The first click hides the grid and the path box and leaves a 1920x30 strip; the
                // second click restores 1920x1080.
                uiButton.PerformClick();
                Assert.False(grid.Visible);
                Assert.False(pathBox.Visible);
                Assert.Equal(new Size(1920, 30), form.Size);
                uiButton.PerformClick();
                Assert.True(grid.Visible);
                Assert.True(pathBox.Visible);
                Assert.Equal(new Size(1920, 1080), form.Size);
            });
        }

        [Fact]
        public void WindowMovesMinimizesClosesAndHasRoundedCorners()
        {
            Ui.Run(form =>
            {
                // A rounded corner leaves the corner pixel (0,0) outside the form's region, while
                // the middle of the top edge stays inside it.
                Assert.False(form.Region.IsVisible(0, 0));
                Assert.True(form.Region.IsVisible(form.Width / 2, 0));

                Point start = form.Location;
                // The button is pressed at (500,10) and moved to (530,50) with the left button
                // held, so the form must shift by the pointer's travel: 30 across and 40 down.
                Ui.Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 500, 10, 0));
                Ui.Raise(form, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 530, 50, 0));
                Assert.Equal(new Point(start.X + 30, start.Y + 40), form.Location);

                // Raise calls the control box's OnClick override, which sets its form to
                // minimized.
                Ui.Raise(Ui.Get<Control>(form, "guna2ControlBox_min"), "OnClick", EventArgs.Empty);
                // With no window manager under Xvfb, the X server never iconifies the window, and
                // WindowState reads that back; what the form asked for stays in Mono's field.
                Assert.Equal(FormWindowState.Minimized, typeof(Form).GetField("window_state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));

                // Clicking the close box closes the modelessly shown form, which disposes it.
                Ui.Raise(Ui.Get<Control>(form, "guna2ControlBox_Close"), "OnClick", EventArgs.Empty);
                Assert.True(form.IsDisposed);
            });
        }
    }
}
