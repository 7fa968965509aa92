/*
 * Checks single controls and helpers in isolation: the login form's Ok button, AudioMeter clamping
 * and dragging, PictureIcon image choice, KPButton sizing, LoopStream wrapping, CallDialog closing
 * and Utilities.GetRegion. Each test builds its object directly and asserts on visible properties,
 * and Helpers reach form members by name.
 */
using NAudio.Wave;
using Telvora.Softphone.WinApp;
using Telvora.Softphone.WinApp.CONTROLS;
using Telvora.Softphone.WinApp.FORMS;

namespace Telvora.Softphone.Tests
{
    public class PartsTests
    {
        /// <summary>
        /// Exposes the protected mouse handlers so a left-button drag can be played without a real
        /// pointer: a press at fromX, then a move to toX at the same height.
        /// </summary>
        class DraggedMeter : AudioMeter
        {
            public void Drag(int fromX, int toX)
            {
                this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, fromX, 5, 0));
                this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, toX, 5, 0));
            }
        }

        [Fact]
        public void StartShowsLoginWithOkEnabledByExtension()
        {
            Helpers.UseFreshSettings();
            using (var form = new MainForm())
            {
                var btnOk = Helpers.Get<Button>(form, "btnOk");
                Assert.False(btnOk.Enabled);
                // On fresh settings Ok starts disabled, and typing an extension is enough to
                // enable it.
                Helpers.Get<TextBox>(form, "txtExt").Text = "100";
                Assert.True(btnOk.Enabled);
            }
        }

        [Fact]
        public void AudioMeterClampsValueAndDragSetsFactor()
        {
            var meter = new DraggedMeter() { Width = 200, Height = 20 };
            meter.Value = 150;
            Assert.Equal(100, meter.Value);
            meter.Value = -5;
            Assert.Equal(0, meter.Value);

            float changed = -1;
            meter.FactorChanged += factor => changed = factor;
            meter.DrawToBitmap(new Bitmap(200, 20), new Rectangle(0, 0, 200, 20));
            meter.Drag(102, 50);
            // The expected 0.25 is the drag's end point 50 over the 200-pixel width, and
            // FactorChanged must report that same value.
            Assert.Equal(0.25f, meter.Factor);
            Assert.Equal(0.25f, changed);
        }

        [Fact]
        public void PictureIconStatePicksImage()
        {
            var on = new Bitmap(1, 1);
            var icon = new PictureIcon() { OnImage = on, NormalImage = new Bitmap(1, 1) };
            // No image is chosen until State is set.
            Assert.Null(icon.Image);
            icon.State = PictureIcon.IconState.On;
            Assert.Same(on, icon.Image);
        }

        [Fact]
        public void KPButtonKeepsFixedSize()
        {
            var button = new KPButton() { Width = 200, Height = 100 };
            button.DrawToBitmap(new Bitmap(200, 100), new Rectangle(0, 0, 200, 100));
            // The 200 by 100 size set at creation is back to 73 by 30 once the button has drawn.
            Assert.Equal(new Size(73, 30), button.Size);
        }

        [Fact]
        public void LoopStreamLoopsUntilOffOrEmpty()
        {
            var format = new WaveFormat(8000, 8, 1);
            var loop = new LoopStream(new RawSourceWaveStream(new MemoryStream(new byte[] { 1, 2, 3, 4 }), format));
            var buffer = new byte[10];
            // Reading 10 bytes from a 4-byte source wraps twice, giving 1,2,3,4,1,2,3,4,1,2 and
            // leaving the source two bytes in, so with looping off the next read returns only the
            // last two bytes.
            Assert.Equal(10, loop.Read(buffer, 0, 10));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2 }, buffer);

            loop.EnableLooping = false;
            Assert.Equal(2, loop.Read(buffer, 0, 10));
            // An empty source returns 0 instead of looping forever.
            Assert.Equal(0, new LoopStream(new RawSourceWaveStream(new MemoryStream(), format)).Read(buffer, 0, 10));
        }

        [Fact]
        public void CallDialogClosesOnlyByStopOrDone()
        {
            var dialog = Helpers.Show(new CallDialog());
            // Close alone is refused and the dialog stays visible; Stop disposes it at once.
            dialog.Close();
            Assert.True(dialog.Visible);
            dialog.Stop();
            Assert.True(dialog.IsDisposed);

            dialog = Helpers.Show(new CallDialog());
            var started = DateTime.Now;
            Helpers.Call(dialog, "Done");
            Helpers.PumpUntil(() => dialog.IsDisposed);
            // Done closes the dialog only after a delay, checked here as at least 1.9 seconds.
            Assert.True((DateTime.Now - started).TotalSeconds >= 1.9);
        }

        [Fact]
        public void GetRegionCoversOpaquePart()
        {
            var bitmap = new Bitmap(20, 20);
            for (int x = 0; x < 20; x++)
            {
                for (int y = 0; y < 20; y++)
                {
                    // White marks the top-left corner where x + y < 5, such as (1, 1); every other
                    // pixel is gray and must fall inside the region.
                    bitmap.SetPixel(x, y, x + y < 5 ? Color.White : Color.Gray);
                }
            }

            var region = Utilities.GetRegion(bitmap);
            Assert.True(region.IsVisible(10, 10));
            Assert.True(region.IsVisible(1, 18));
            Assert.False(region.IsVisible(1, 1));

            // Wider than tall and wholly transparent: only the rows are read, and no outline is found.
            Assert.False(Utilities.GetRegion(new Bitmap(30, 20)).IsVisible(10, 10));
        }
    }
}
