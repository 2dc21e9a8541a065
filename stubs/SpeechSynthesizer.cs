// Stand-in for System.Speech.Synthesis.SpeechSynthesizer (the Windows speech engine, which
// Mono lacks): it speaks through Debian's espeak-ng, to the sound device (none here: nothing is
// heard), one text after another.
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace System.Speech.Synthesis
{
    public sealed class SpeechSynthesizer
    {
        private int rate;
        private int generation;
        private Process current;
        private Task last = Task.FromResult(0);
        private readonly object sync = new object();

        /// <summary>-10 (slowest) to 10 (fastest); 0 is espeak-ng's 175 words a minute.</summary>
        public int Rate
        {
            get { return rate; }
            set
            {
                if (value < -10 || value > 10) throw new ArgumentOutOfRangeException("value");
                rate = value;
            }
        }

        public void SetOutputToDefaultAudioDevice() { }

        public void SpeakAsync(string textToSpeak)
        {
            lock (sync)
            {
                int gen = generation;
                string args = "-s " + (int)(175 * Math.Pow(3, rate / 10.0)) + " \"" + textToSpeak.Replace("\"", "") + "\"";
                last = last.ContinueWith(t => Speak(args, gen));
            }
        }

        public void SpeakAsyncCancelAll()
        {
            lock (sync)
            {
                generation++;
                try { if (current != null && !current.HasExited) current.Kill(); } catch { }
            }
        }

        private void Speak(string args, int gen)
        {
            Process p;
            lock (sync)
            {
                if (gen != generation) return;
                ProcessStartInfo psi = new ProcessStartInfo("espeak-ng", args) { UseShellExecute = false, RedirectStandardError = true };
                p = current = Process.Start(psi);
            }
            p.StandardError.ReadToEnd();
            p.WaitForExit();
        }
    }
}
