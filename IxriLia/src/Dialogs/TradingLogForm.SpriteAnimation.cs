/*
 * Cuts frames from a horizontal strip of square frames and returns them one by one in a loop,
 * keeping only the most recently returned bitmap alive.
 */
using System;
using System.Drawing;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Кадры анимации загрузки из ленты квадратных кадров, разложенных по горизонтали
        /// </summary>
        private class SpriteAnimation : IDisposable
        {
            private readonly Image sprite;
            private readonly int frameSize;
            private readonly int framesCount;
            private int frame = -1;
            private Bitmap current;

            public SpriteAnimation(Image sprite, int frameSize)
            {
                this.sprite = sprite;
                this.frameSize = frameSize;
                // Partial frames at the right edge are dropped: a 100-pixel strip with frameSize
                // 32 gives 3 frames, and a strip narrower than one frame still counts as 1.
                framesCount = Math.Max(1, sprite.Width / frameSize);
            }

            public Image GetNextFrame()
            {
                // Starts from -1, so the first call returns frame 0; with 3 frames the sequence is
                // 0, 1, 2, 0.
                frame = (frame + 1) % framesCount;

                var next = new Bitmap(frameSize, frameSize);
                using (Graphics g = Graphics.FromImage(next))
                    g.DrawImage(sprite, new Rectangle(0, 0, frameSize, frameSize), new Rectangle(frame * frameSize, 0, frameSize, frameSize), GraphicsUnit.Pixel);

                // предыдущий кадр уже заменен в PictureBox
                current?.Dispose();
                current = next;
                return next;
            }

            public void Dispose()
            {
                // Disposes only the last returned frame; the strip image passed in is left to the
                // caller.
                current?.Dispose();
            }
        }
    }
}
