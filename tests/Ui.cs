/*
 * Gives the tests one background STA thread that runs each test body with a shown Form1. The
 * helpers work on that thread: they read private fields and call protected input methods by
 * reflection, pump messages while waiting, and answer modal windows by title from a timer. Run
 * queues the test and blocks the runner's thread until it ends, rethrowing any failure there.
 * Answer must be called before the action that opens its window, since that action blocks in the
 * window's modal loop while the timer keeps ticking inside it. The helpers also draw marked photos
 * and read back which quarter is red.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CropMaster.Tests
{
    /// <summary>
    /// Runs a test on its own UI thread with Form1 shown, as Program starts it, and reaches the
    /// form's controls and the modal windows it opens.
    /// </summary>
    static class Ui
    {
        // One UI thread for all tests, as in the program: Mono posts every await's continuation
        // to the thread that made the first control.
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // The thread takes actions off the queue one at a time for the whole run; as a
            // background thread, it does not keep the process alive afterwards.
            var thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable()) action();
            });
            thread.IsBackground = true;
            // The apartment state must be set before Start, and Windows Forms needs STA.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action<Form1> test)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    // The form is built, shown and disposed on the UI thread; DoEvents handles the
                    // messages from showing it before the test body runs.
                    using (var form = new Form1())
                    {
                        form.Show();
                        Application.DoEvents();
                        test(form);
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                // done is set after the catch, so the waiting caller wakes whether the test passed
                // or failed.
                done.Set();
            });
            done.Wait();
            // Capture keeps the original stack trace when the failure is rethrown on the runner's
            // thread.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Get<T>(object owner, string field)
        {
            // The field is looked up on the runtime type, so a private field declared only on a
            // base type is not found. A missing name ends in a NullReferenceException.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Calls a control's protected On... method, as a click, key or mouse would.</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            // The parameter type must match args exactly; for example, KeyEventArgs picks
            // OnKeyDown(KeyEventArgs). Invoke dispatches virtually, so a control's override of the
            // method runs.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }

        public static void WaitFor(Func<bool> condition)
        {
            // The loop polls every 10 ms and pumps messages, so async continuations, timers and
            // modal answers on this thread can run; it gives up after 60 seconds.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Answers the next modal window of that title, once it is shown.</summary>
        public static void Answer(string title, Action<Form> answer)
        {
            // The forms already open are remembered, so only a window that appears later can
            // match.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            // A Windows Forms timer ticks on this UI thread, even inside the modal loop of the
            // window it waits for.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible && !before.Contains(f));
                if (window == null) return;
                // The timer is disposed before answering, so a window is answered once even if the
                // answer pumps messages.
                timer.Dispose();
                answer(window);
            };
            timer.Start();
        }

        public static PictureBox[] Thumbnails(Form1 form)
        {
            return Get<FlowLayoutPanel>(form, "flowLayoutPanel_Thumbnails").Controls.OfType<PictureBox>().ToArray();
        }

        public static Form1.ThumbnailTag TagOf(PictureBox thumbnail)
        {
            return (Form1.ThumbnailTag)thumbnail.Tag;
        }

        /// <summary>Types the folder into the path box, presses Show Crop and waits for the thumbnails.</summary>
        public static PictureBox[] Load(Form1 form, string folder, int count)
        {
            Get<Control>(form, "guna2TextBox_rootDirPath").Text = folder;
            Get<Button>(form, "showCrop_Button").PerformClick();
            // After at least count thumbnails appear, messages are pumped for another 300 ms, so
            // work still running can finish or add more thumbnails before they are returned.
            WaitFor(() => Thumbnails(form).Length >= count);
            DateTime settled = DateTime.Now.AddMilliseconds(300);
            WaitFor(() => DateTime.Now > settled);
            return Thumbnails(form);
        }

        /// <summary>Presses auto detection and returns the report's lines below its heading.</summary>
        public static string[] Detect(Form1 form)
        {
            string report = null;
            Answer("Face Detection Report", box =>
            {
                report = Get<string>(box, "msgbox_text");
                box.Close();
            });
            Get<Button>(form, "faceDetection_Button").PerformClick();
            WaitFor(() => report != null);
            // The first line is the report's heading; the remaining lines are its counts.
            return report.Split('\n').Skip(1).ToArray();
        }

        public static PictureBox Preview(Form editor)
        {
            // FlowLayoutPanel derives from Panel, so it is excluded to reach the panel that holds
            // the preview.
            return editor.Controls.OfType<Panel>().First(p => !(p is FlowLayoutPanel)).Controls.OfType<PictureBox>().First();
        }

        public static Button EditorButton(Form editor, string text)
        {
            return editor.Controls.OfType<FlowLayoutPanel>().First().Controls.OfType<Button>().First(b => b.Text == text);
        }

        public static void Drag(Form editor, Point from, Point to)
        {
            PictureBox preview = Preview(editor);
            // A single move between press and release makes up the whole drag, so the rectangle
            // runs from from to to.
            Raise(preview, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Raise(preview, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Raise(preview, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }

        /// <summary>Which quarter of a photo drawn by <see cref="Photo"/> is red now.</summary>
        public static string RedQuarter(Image image)
        {
            using (var bitmap = new Bitmap(image))
            {
                int w = bitmap.Width, h = bitmap.Height;
                // The centre of each quarter is sampled; for 80x40 these are (20,10), (60,10),
                // (20,30) and (60,30). A red channel above 128 counts as red, which allows for
                // JPEG colour shifts.
                var quarters = new[] { ("top-left", w / 4, h / 4), ("top-right", w * 3 / 4, h / 4), ("bottom-left", w / 4, h * 3 / 4), ("bottom-right", w * 3 / 4, h * 3 / 4) };
                // SingleOrDefault returns null when no quarter is red and throws when more than
                // one is.
                return quarters.Where(q => bitmap.GetPixel(q.Item2, q.Item3).R > 128).Select(q => q.Item1).SingleOrDefault();
            }
        }

        public static string RedQuarter(string path)
        {
            // The image is disposed straight after reading, so the file is not held open while the
            // program rewrites it.
            using (var image = Image.FromFile(path))
            {
                return RedQuarter(image);
            }
        }

        public static string TempFolder(string name)
        {
            // A fresh GUID parent lets the last folder take any name, such as trip or 23_trip,
            // without clashing with other tests.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>A photo whose top-left quarter is red and the rest blue.</summary>
        public static string Photo(string folder, string name, int width, int height)
        {
            string path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Blue);
                // For 80x40, the red block covers x 0 to 39 and y 0 to 19.
                g.FillRectangle(Brushes.Red, 0, 0, width / 2, height / 2);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            return path;
        }
    }
}
