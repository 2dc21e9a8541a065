/*
 * Keeps one device connection to the Alibaba Cloud IoT MQTT broker, publishing text to a
 * per-device update topic and subscribing to that same topic. Connect starts at most one
 * background thread, which retries every two seconds until the client is connected and then raises
 * MqttConnected. When the connection closes, MqttConnectClosed is raised and Connect runs again
 * unless DisConnect has set the stop flag. Incoming payloads are decoded as UTF-8 and passed to
 * MqttReceived subscribers. The isDisConnect flag is shared between callers, the connect thread
 * and the client's event callbacks.
 */
using M2Mqtt;
using System;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

using CommonHelper.LogFileHelper;

namespace CommonHelper
{
    /// <summary>
    /// 阿里云mqtt客户端
    /// </summary>
    public class MqttAliBase
    {

        private String productKey;
        private string deviceName;
        private string deviceSecret;
        private String pubTopic;
        private String serverURI;
        /// <summary>
        /// Set by DisConnect and cleared by Connect and ConnectMqtt. While it is true, the retry
        /// loop stops and a closed connection is not reopened.
        /// </summary>
        private bool isDisConnect;
        /// <summary>
        /// Holds 0 or 1 and is changed only through Interlocked. It is 1 while a connect thread is
        /// running.
        /// </summary>
        private int connectThreadRunning;
        private MqttClient client;
        private MqttSign mqttSign = null;
        private event EventHandler<System.EventArgs> OnMqttConnected;
        private event EventHandler<System.EventArgs> OnMqttConnectClosed;
        private event EventHandler<M2MqttMessagesEventArgs> OnMqttReceived;
        public string DeviceSecret { get { return deviceSecret; } }
        public string DeviceName { get { return deviceName; } }
        public string ProductKey { get { return productKey; } }

        public bool IsConnected
        {
            get
            {
                return client != null && client.IsConnected;
            }
        }

        public MqttAliBase(String productKey, string deviceName, string deviceSecret)
        {
            this.productKey = productKey;
            this.deviceName = deviceName;
            this.deviceSecret = deviceSecret;
            this.mqttSign = new MqttSign();
            // The Clientid, Username and Password passed to client.Connect are computed once here,
            // so different credentials need a new instance.
            this.mqttSign.calculate(this.productKey, this.deviceName, this.deviceSecret);
            this.pubTopic = "/" + productKey + "/" + deviceName + "/update";
            // For example, product key "a1" and device "d1" give the topic "/a1/d1/update" and the
            // server "a1.iot-as-mqtt.cn-shanghai.aliyuncs.com:1883".
            this.serverURI = productKey + ".iot-as-mqtt.cn-shanghai.aliyuncs.com:1883";
        }

        /// <summary>
        /// 连接
        /// </summary>
        public void Connect()
        {
            isDisConnect = false;
            // Only the caller that changes the flag from 0 to 1 starts a thread. Later calls
            // return at once while that thread is running.
            if (Interlocked.CompareExchange(ref connectThreadRunning, 1, 0) != 0)
            {
                return;
            }
            (new Thread(() =>
            {
                try
                {
                    ThreadRunHandle();
                }
                finally
                {
                    Interlocked.Exchange(ref connectThreadRunning, 0);
                }
                // A Connect call that arrived while the flag was still 1 was dropped. This check
                // runs after the flag is reset and starts a new attempt if the link is still down.
                if (!isDisConnect && !IsConnected)
                {
                    Connect();
                }
            })).Start();
        }

        /// <summary>
        /// 线程执行
        /// </summary>
        private void ThreadRunHandle()
        {
            while (IsConnected == false)
            {
                if (isDisConnect)
                {
                    break;
                }
                try
                {
                    ConnectMqtt();
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Fatal("Mqtt Exception", ex);
                }
                if (IsConnected)
                {
                    continue;
                }
                // A failed attempt waits 2000 ms before the next try. The loop has no limit on the
                // number of attempts.
                Thread.Sleep(2000);
            }
            if (isDisConnect)
            {
                return;
            }
            if (OnMqttConnected != null)
            {
                OnMqttConnected(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// 连接阿里云mqtt
        /// </summary>
        private void ConnectMqtt()
        {
            // Detaches the old client's handlers before it is closed, so its ConnectionClosed
            // event cannot start another reconnect. The flag is then cleared so the calling loop
            // keeps running.
            DisConnect();
            isDisConnect = false;
            client = new MqttClient(serverURI);
            client.ProtocolVersion = MqttProtocolVersion.Version_3_1_1;
            client.MqttMsgPublishReceived += new MqttClient.MqttMsgPublishEventHandler(Client_MqttMsgPublishReceived);
            client.ConnectionClosed += new MqttClient.ConnectionClosedEventHandler(Client_ConnectionClosed_Handle);
            LogHelper.Log.Info("connectMqtt...");
            // Uses cleanSession false and a keep-alive period of 30 seconds. A failure here throws
            // to ThreadRunHandle, which logs it and retries.
            client.Connect(mqttSign.Clientid, mqttSign.Username, mqttSign.Password, false, 30);
            client.Subscribe(new string[] { pubTopic }, new byte[] { 0 });
            LogHelper.Log.Info("subscribe: " + pubTopic);
        }

        /// <summary>
        /// 连接断开
        /// </summary>
        private void Client_ConnectionClosed_Handle(Object o, System.EventArgs p)
        {
            LogHelper.Log.Info("connect closed");
            if (OnMqttConnectClosed != null)
            {
                OnMqttConnectClosed(this, System.EventArgs.Empty);
            }
            if (isDisConnect)
            {
                return;
            }
            // The handler runs on the client's thread. Connect hands the work to its own thread,
            // so this handler returns without waiting.
            Connect();
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="text">消息内容</param>
        public void SendMessage(String text)
        {
            if (!IsConnected)
            {
                Connect();
            }
            // Connect only starts a background attempt. If the client is still not connected here,
            // the text is not sent and no error is raised.
            if (!IsConnected)
            {
                return;
            }
            client.Publish(pubTopic, System.Text.Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// 断开Mqtt连接
        /// </summary>
        public void DisConnect()
        {
            try
            {
                isDisConnect = true;
                if (client != null)
                {
                    // The C# -= operator matches a delegate by its target and method, so a new
                    // delegate removes the handler attached in ConnectMqtt.
                    client.MqttMsgPublishReceived -= new MqttClient.MqttMsgPublishEventHandler(Client_MqttMsgPublishReceived);
                    client.ConnectionClosed -= new MqttClient.ConnectionClosedEventHandler(Client_ConnectionClosed_Handle);
                    client.Disconnect();
                }
            }
            catch
            {
            }
            // The client is set to null even when Disconnect throws, so IsConnected reports false
            // afterwards.
            client = null;
        }

        private void Client_MqttMsgPublishReceived(Object o, MqttMsgPublishEventArgs p)
        {
            // The whole payload is decoded as UTF-8 text before it is logged and raised.
            string message = System.Text.Encoding.UTF8.GetString(p.Message, 0, p.Message.Length);
            LogHelper.Log.Info("Q2mk7F9Ghu3e6J63::Q2mk7F9Ghu3e6J63" + p.Topic + "\tQ2mk7F9Ghu3e6J63" + message + "\tQ2mk7F9Ghu3e6J63");
            if (OnMqttReceived != null)
            {
                OnMqttReceived(this, new M2MqttMessagesEventArgs(message));
            }
        }

        /// <summary>
        /// 连接成功
        /// </summary>
        public event EventHandler<System.EventArgs> MqttConnected
        {
            add
            {
                OnMqttConnected += value;
            }
            remove
            {
                OnMqttConnected -= value;
            }
        }

        /// <summary>
        /// Raised on every close of the connection, including one that DisConnect starts, and
        /// before any reconnect begins.
        /// </summary>
        public event EventHandler<System.EventArgs> MqttConnectClosed
        {
            add
            {
                OnMqttConnectClosed += value;
            }
            remove
            {
                OnMqttConnectClosed -= value;
            }
        }

        public event EventHandler<M2MqttMessagesEventArgs> MqttReceived
        {
            add
            {
                OnMqttReceived += value;
            }
            remove
            {
                OnMqttReceived -= value;
            }
        }
    }
}
