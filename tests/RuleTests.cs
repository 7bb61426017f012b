/*
 * Checks the rules that the features rest on. These are how a text file beside a photo is read,
 * which photo a folder leaves out, when the editor writes a crop, and how quarter turns change
 * sizes and crop coordinates. Each test builds photos with Ui.Photo in a fresh folder, drives
 * Form1 through Ui, and reads the results back from thumbnails, their tags and files on disk.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CropMaster.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void TextFileBesideAPhotoGivesItsCropOrTheRedSquare()
        {
            string folder = Ui.TempFolder("photos");
            foreach (string name in new[] { "four", "none", "empty", "three", "letters" }) Ui.Photo(folder, name + ".jpg", 80, 40);
            // Only four.txt holds four whole numbers; the other photos have no file, an empty one,
            // one number short, or a letter.
            File.WriteAllText(Path.Combine(folder, "four.txt"), "10,5,50,25");
            File.WriteAllText(Path.Combine(folder, "empty.txt"), "");
            File.WriteAllText(Path.Combine(folder, "three.txt"), "10,5,50");
            File.WriteAllText(Path.Combine(folder, "letters.txt"), "10,5,x,25");
            Ui.Run(form =>
            {
                string said = null;
                // Registered first, so the error box raised while loading the photo whose file
                // holds a letter is answered and closed.
                Ui.Answer("Error", box => { said = Ui.Get<string>(box, "msgbox_text"); box.Close(); });
                // Load waits for at least four thumbnails and returns every thumbnail found.
                foreach (PictureBox thumbnail in Ui.Load(form, folder, 4))
                {
                    string name = Path.GetFileNameWithoutExtension(Ui.TagOf(thumbnail).FilePath);
                    bool cropped = name == "four";
                    Assert.Equal(cropped ? "detected" : "undetected", Ui.TagOf(thumbnail).DetectionStatus);
                    // The crop 10,5,50,25 gives a 40x20 thumbnail; a photo without a usable crop
                    // shows a 100x100 red square, checked at its centre.
                    Assert.Equal(cropped ? new Size(40, 20) : new Size(100, 100), thumbnail.Image.Size);
                    if (!cropped) Assert.Equal(Color.Red.ToArgb(), ((Bitmap)thumbnail.Image).GetPixel(50, 50).ToArgb());
                }
                // WaitFor keeps pumping messages until the answer has captured the error text.
                Ui.WaitFor(() => said != null);
                Assert.StartsWith("letters.jpg could not be shown", said);
            });
        }

        [Fact]
        public void PhotoNamedLikeItsFolderIsLeftOutAlsoBehindANumericPrefix()
        {
            // Both the plain and the numbered folder name must match trip.jpg, so only beach.jpg
            // is shown, and the label keeps the full folder name.
            foreach (string folderName in new[] { "trip", "23_trip" })
            {
                string folder = Ui.TempFolder(folderName);
                Ui.Photo(folder, "trip.jpg", 80, 40);
                Ui.Photo(folder, "beach.jpg", 80, 40);
                Ui.Run(form =>
                {
                    // One thumbnail is awaited; Load's settle time gives a wrongly added second
                    // thumbnail time to appear before the check.
                    PictureBox[] thumbnails = Ui.Load(form, folder, 1);
                    Assert.Equal(new[] { "beach.jpg" }, thumbnails.Select(t => Path.GetFileName(Ui.TagOf(t).FilePath)));
                    Assert.Equal(folderName, Ui.Get<Label>(form, "label_dirName").Text);
                });
            }
        }

        [Fact]
        public void WithoutADraggedRectangleNothingIsWrittenAndTheEditorStaysOpen()
        {
            string folder = Ui.TempFolder("photos");
            string photo = Ui.Photo(folder, "a.jpg", 800, 400);
            string text = Path.ChangeExtension(photo, ".txt");
            Ui.Run(form =>
            {
                bool openAfterBoth = false;
                Form editor = null;
                // The answer first tries both ways of saving with no rectangle and notes whether
                // the editor stayed open with no file written. It then drags right to left and
                // upward, and saves with Space.
                Ui.Answer("Select Crop Area", window =>
                {
                    editor = window;
                    Ui.EditorButton(window, "Crop and Save").PerformClick();
                    Ui.Raise(window, "OnKeyDown", new KeyEventArgs(Keys.Space));
                    openAfterBoth = window.Visible && !File.Exists(text);
                    // The reversed drag must be put in order: at an eighth scale, the corners
                    // saved are 80,40,480,240, the same as for the forward drag.
                    Ui.Drag(window, new Point(60, 30), new Point(10, 5));
                    Ui.Raise(window, "OnKeyDown", new KeyEventArgs(Keys.Space));
                });
                // The editor only opens on the thumbnail click below, so registering the answer
                // before Load works as well.
                PictureBox thumbnail = Ui.Load(form, folder, 1)[0];
                Ui.Raise(thumbnail, "OnClick", EventArgs.Empty);
                Assert.True(openAfterBoth);
                Assert.Equal("80,40,480,240", File.ReadAllText(text));
                Assert.Equal("detected", Ui.TagOf(thumbnail).DetectionStatus);
                Assert.False(editor.Visible);
            });
        }

        [Fact]
        public void QuarterTurnSwapsWidthAndHeightOnScreenAndOnDiskAndCropsInTheTurnedPixels()
        {
            string folder = Ui.TempFolder("photos");
            // The 800x400 photo turned a quarter becomes 400x800; the red quarter shows where each
            // turn has moved the pixels.
            string photo = Ui.Photo(folder, "a.jpg", 800, 400);
            Ui.Run(form =>
            {
                Ui.Answer("Select Crop Area", editor =>
                {
                    // R turns clockwise: the red quarter moves from top-left to top-right and the
                    // preview image becomes 400x800. Rotate Left then undoes the turn.
                    Ui.Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.R));
                    Assert.Equal(new Size(400, 800), Ui.Preview(editor).Image.Size);
                    Assert.Equal("top-right", Ui.RedQuarter(photo));
                    Ui.EditorButton(editor, "Rotate Left").PerformClick();
                    Assert.Equal("top-left", Ui.RedQuarter(photo));
                    // L turns counter-clockwise, taking the red quarter from top-left to
                    // bottom-left; Rotate Right brings it back.
                    Ui.Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.L));
                    Assert.Equal("bottom-left", Ui.RedQuarter(photo));
                    Ui.EditorButton(editor, "Rotate Right").PerformClick();
                    // The four turns cancel out, so the file is back to 800x400 and still saved as
                    // JPEG.
                    using (var onDisk = Image.FromFile(photo))
                    {
                        Assert.Equal(new Size(800, 400), onDisk.Size);
                        Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, onDisk.RawFormat.Guid);
                    }
                    // The turned photo is shown 25x50 in the middle of the 100x50 preview, at a sixteenth.
                    Ui.Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.R));
                    // The 25x50 image starts 37.5 pixels in, so x 40 and 60 map to (40-37.5)x16=40
                    // and (60-37.5)x16=360. The y values 5 and 30 map to 80 and 480, giving the
                    // saved corners.
                    Ui.Drag(editor, new Point(40, 5), new Point(60, 30));
                    Ui.EditorButton(editor, "Crop and Save").PerformClick();
                });
                Ui.Raise(Ui.Load(form, folder, 1)[0], "OnClick", EventArgs.Empty);
                Assert.Equal("40,80,360,480", File.ReadAllText(Path.ChangeExtension(photo, ".txt")));
            });
        }
    }
}
