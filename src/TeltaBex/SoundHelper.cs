/*
 * Plays announcements either through a speech engine or by queuing .wav clips from a sound folder
 * under the application start path for one background worker thread. Global sound-type settings
 * choose the route: a nonzero type speaks the text directly, while zero maps the text to clip
 * files and queues them. The main and IoT methods each have their own speech object but share the
 * single clip queue and worker, so their clips play one after another in the order they were
 * queued. StartPlay must run for queued clips to be heard, and StopPlay cancels the worker so that
 * StartPlay can create a new one.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Media;
using System.Threading;
using GlobalParams;
using LogFileHelper;
namespace TeltaBex
{
    /// <summary>
    /// 声音播报处理类
    /// </summary>
    public class SoundHelper
    {
        /// <summary>
        /// 播报处理线程
        /// </summary>
        private Thread threadPlay;
        /// <summary>
        /// 控制
        /// </summary>
        private ManualResetEvent _event;
        /// <summary>
        /// 播报队列
        /// </summary>
        private ConcurrentQueue<string> conSoundQueue;
        /// <summary>
        /// 语音对象
        /// </summary>
        private SoundSpeech soundSpeech;
        //语音对象,物联网专用
        private SoundSpeech iotSoundSpeech;
        /// <summary>
        /// 声音文件所在路径
        /// </summary>
        private string SoundFilePathDir;
        /// <summary>
        /// 播报声音文件后缀
        /// </summary>
        private string suffix;
        /// <summary>
        /// 金额播报后缀
        /// </summary>
        private string amountUnit = "";
        /// <summary>
        /// 取消任务
        /// </summary>
        private bool IsCancel;
        /// <summary>
        /// 启动
        /// </summary>
        public void StartPlay()
        {
            // Clearing the flag first lets a worker started after StopPlay keep running.
            IsCancel = false;
            if (threadPlay != null)
            {
                return;
            }
            // The worker owns this one player and reuses it for every clip; only the error path
            // replaces it.
            SoundPlayer sp = new SoundPlayer();
            threadPlay = new Thread(new ThreadStart(delegate
            {
                while (true)
                {
                    try
                    {
                        // The worker waits only when the queue is empty. Because the event starts
                        // signaled, the first pass falls through, resets it, finds nothing and
                        // loops back to a real wait. A clip queued around the Reset is still
                        // found, because the loop rechecks IsEmpty before it waits again.
                        if (conSoundQueue.IsEmpty)
                        {
                            _event.WaitOne();
                            _event.Reset();
                        }
                        // This check runs after each wake-up, so the Set in StopPlay releases a
                        // waiting worker to exit. A clip already in PlaySync finishes before the
                        // flag is seen.
                        if (IsCancel)
                        {
                            break;
                        }
                        string str = "";
                        if (conSoundQueue.TryDequeue(out str))
                        {
                            //播报
                            sp.SoundLocation = str;
                            // PlaySync blocks until the clip ends, which keeps clips strictly one
                            // at a time in queue order.
                            sp.PlaySync();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A clip that fails to load or play is logged and not retried, and the
                        // player is rebuilt so one bad file does not end the loop.
                        LogHelper.Log.Fatal("播报异常.", ex);
                        //断开异常
                        try
                        {
                            sp.Stop();
                            sp = null;
                            sp = new SoundPlayer();
                        }
                        catch { }
                        continue;
                    }
                }
            }));
            // As a background thread it does not keep the process alive on exit.
            threadPlay.IsBackground = true;
            threadPlay.Start();
        }
        /// <summary>
        /// 播报语音
        /// </summary>
        public bool PlaySound(string str)
        {
            //1.播报语音内容比如播报车牌/检测说明
            if (GlobalStatic.Instance.SoundType != 0)
            {
                // The rate is read from the global settings on each call, so a change applies to
                // the next announcement; true is returned without waiting for speech to finish.
                soundSpeech.Rate = GlobalStatic.Instance.SoundSpeed;
                soundSpeech.PlayAsync(str);
                return true;
            }
            //2.播报声音文件
            string file = Path.Combine(SoundFilePathDir, str + suffix);
            // str names a clip without its extension, for example "abc" becomes
            // files\soundfile\abc.wav under the start path. False means that file is missing, and
            // nothing is queued.
            if (File.Exists(file))
            {
                // The clip is queued before Set so the woken worker finds it.
                conSoundQueue.Enqueue(file);
                _event.Set();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 播报覆盖值
        /// </summary>
        /// <param name="_money">播报金额</param>
        public void PlayReceiveMoney(decimal _money)
        {
            //1.播报语音
            if (GlobalStatic.Instance.SoundType != 0)
            {
                soundSpeech.Rate = GlobalStatic.Instance.SoundSpeed;
                soundSpeech.PlayAsync(_money.ToString() + amountUnit);
                return;
            }
            //2.播报声音文件
            //转换取小写值
            char[] sarr = (new ConvertMoney().ConvertSum(_money) + amountUnit).ToCharArray();
            // Each character of the converted amount names its own clip. If the text were three
            // characters, up to three clips are queued in order, and a character without a
            // matching file is skipped silently.
            for (int i = 0; i < sarr.Length; i++)
            {
                char si = sarr[i];
                string sip = Path.Combine(SoundFilePathDir, si.ToString() + suffix);
                if (File.Exists(sip))
                {
                    conSoundQueue.Enqueue(sip);
                }
            }
            //通知
            _event.Set();
        }
        /// <summary>
        /// 播放声音测试
        /// </summary>
        /// <param name="str">文件名(不带后缀)</param>
        /// <param name="type">播报类型.(0.表示文件名播报,其他.语音播报)</param>
        /// <param name="speed">播报速度 -10 到 10(语音播报有效)</param>
        public void PlaySoundTest(string str, int type, int speed)
        {
            // This takes the type and speed from its arguments instead of the global settings. The
            // speech branch plays the engine's own test text and ignores str.
            if (type != 0)
            {
                soundSpeech.Rate = speed;
                soundSpeech.PlayAsyncTest();
            }
            else
            {
                string file = Path.Combine(SoundFilePathDir, str + suffix);
                if (File.Exists(file))
                {
                    conSoundQueue.Enqueue(file);
                    _event.Set();
                }
            }
        }
        #region 物联网变量
        /// <summary>
        /// 播放语音
        /// </summary>
        public bool IotPlaySound(string str)
        {
            //1.播报语音内容比如播报车牌/检测说明
            if (GlobalStatic.Instance.IotSoundType != 0)
            {
                // Same flow as PlaySound, but with the IoT speech object and IoT settings. The
                // file route shares the main queue, so IoT clips wait behind main clips already
                // queued.
                iotSoundSpeech.Rate = GlobalStatic.Instance.IotSoundSpeed;
                iotSoundSpeech.PlayAsync(str);
                return true;
            }
            //2.播报声音文件
            string file = Path.Combine(SoundFilePathDir, str + suffix);
            if (File.Exists(file))
            {
                conSoundQueue.Enqueue(file);
                _event.Set();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 播报覆盖值
        /// </summary>
        /// <param name="_money">播报金额</param>
        public void IotPlayReceiveMoney(decimal _money)
        {
            //1.播报语音
            if (GlobalStatic.Instance.IotSoundType != 0)
            {
                iotSoundSpeech.Rate = GlobalStatic.Instance.IotSoundSpeed;
                iotSoundSpeech.PlayAsync(_money.ToString() + amountUnit);
                return;
            }
            //2.播报声音文件
            //转换取小写值
            char[] sarr = (new ConvertMoney().ConvertSum(_money) + amountUnit).ToCharArray();
            // Per-character clips go onto the shared queue, exactly as in PlayReceiveMoney.
            for (int i = 0; i < sarr.Length; i++)
            {
                char si = sarr[i];
                string sip = Path.Combine(SoundFilePathDir, si.ToString() + suffix);
                if (File.Exists(sip))
                {
                    conSoundQueue.Enqueue(sip);
                }
            }
            //通知
            _event.Set();
        }
        /// <summary>
        /// 播放声音测试
        /// </summary>
        /// <param name="str">文件名(不带后缀)</param>
        /// <param name="type">播报类型.(0.表示文件名播报,其他.语音播报)</param>
        /// <param name="speed">播报速度 -10 到 10(语音播报有效)</param>
        public void IotPlaySoundTest(string str, int type, int speed)
        {
            // Only the speech branch differs from PlaySoundTest, by using the IoT speech object.
            if (type != 0)
            {
                iotSoundSpeech.Rate = speed;
                iotSoundSpeech.PlayAsyncTest();
            }
            else
            {
                string file = Path.Combine(SoundFilePathDir, str + suffix);
                if (File.Exists(file))
                {
                    conSoundQueue.Enqueue(file);
                    _event.Set();
                }
            }
        }
        #endregion
        /// <summary>
        /// 停止播报线程
        /// </summary>
        public void StopPlay()
        {
            try
            {
                // The flag is set before Set, so a worker blocked in WaitOne wakes and sees the
                // cancel.
                IsCancel = true;
                _event.Set();
                try
                {
                    // Abort stops a worker still busy playing; any exception from it is swallowed
                    // so the reference below is still cleared.
                    threadPlay.Abort();
                }
                catch { }
                // Clearing the reference lets a later StartPlay create a new worker; clips left in
                // the queue play after that restart.
                threadPlay = null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("停止播报线程.", ex);
            }
        }
        /// <summary>
        /// 声音播报处理类
        /// </summary>
        public SoundHelper()
        {
            // The event starts signaled, so the worker's first empty-queue wait returns at once.
            // The queue exists from construction, so clips may be queued before StartPlay and play
            // once it runs.
            _event = new ManualResetEvent(true);
            soundSpeech = new SoundSpeech();
            conSoundQueue = new ConcurrentQueue<string>();
            //语音播报声音文件夹
            SoundFilePathDir = Path.Combine(GlobalMemory.AppStartPath, "files\\soundfile");
            suffix = ".wav";
            iotSoundSpeech = new SoundSpeech();
        }
    }
}
