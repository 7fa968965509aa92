/*
 * Wraps a WaveStream so that reads which reach the end rewind the source and keep filling the
 * buffer while EnableLooping is true. Format, length and position all pass straight through to the
 * source stream.
 */
using NAudio.Wave;

namespace Telvora.Softphone.WinApp.FORMS {
    public class LoopStream : WaveStream {
        WaveStream sourceStream;
        public LoopStream(WaveStream sourceStream) {
            this.sourceStream = sourceStream;
            this.EnableLooping = true;
        }
        public bool EnableLooping { get; set; }
        public override WaveFormat WaveFormat {
            get { return sourceStream.WaveFormat; }
        }
        public override long Length {
            get { return sourceStream.Length; }
        }
        public override long Position {
            get { return sourceStream.Position; }
            set { sourceStream.Position = value; }
        }
        public override int Read(byte[] buffer, int offset, int count) {
            int totalBytesRead = 0;
            // The loop keeps reading until count bytes are filled, rewinding as needed, so a
            // looping read returns the full count.
            while (totalBytesRead < count) {
                int bytesRead = sourceStream.Read(buffer, offset + totalBytesRead, count - totalBytesRead);
                if (bytesRead == 0) {
                    // A zero-byte read at position 0 means the source has no data to loop, and
                    // stopping here prevents an endless loop.
                    if (sourceStream.Position == 0 || !EnableLooping) {
                        break;
                    }
                    else {
                        sourceStream.Position = 0;
                    }
                }
                totalBytesRead += bytesRead;
            }
            return totalBytesRead;
        }
    }
}
