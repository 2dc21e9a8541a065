using System.Speech.Synthesis;

namespace TeltaBex
{
    /// <summary>
    /// 语音合成播报 (系统语音引擎)
    /// </summary>
    public class SoundSpeech
    {
        private SpeechSynthesizer synth;
        /// <summary>
        /// 语速 -10 到 10
        /// </summary>
        public int Rate { get; set; }

        public SoundSpeech()
        {
            synth = new SpeechSynthesizer();
            synth.SetOutputToDefaultAudioDevice();
        }
        /// <summary>
        /// 异步播报, 新内容覆盖未播完的内容
        /// </summary>
        public void PlayAsync(string str)
        {
            synth.SpeakAsyncCancelAll();
            synth.Rate = Rate;
            synth.SpeakAsync(str);
        }
        /// <summary>
        /// 以当前语速播报一个示例金额
        /// </summary>
        public void PlayAsyncTest()
        {
            PlayAsync(123.45m.ToString());
        }
    }
}
