/*
 * Builds connection credentials from a product key, device name and device secret. calculate sets
 * the username, a password and a client id. The password is an HMAC-SHA256 signature, keyed by the
 * secret, over content that includes a millisecond timestamp. Read the properties only after
 * calculate returns true.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace CommonHelper
{
    public class MqttSign
    {
        public string Username { get; private set; }
        public string Password { get; private set; }
        public string Clientid { get; private set; }

        public bool calculate(string productKey, string deviceName, string deviceSecret)
        {
            // Any null input returns false and leaves the earlier property values unchanged.
            if (productKey == null) return false;
            if (deviceName == null) return false;
            if (deviceSecret == null) return false;
            Username = deviceName + "&" + productKey;


            TimeSpan ts = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            long timestamp1 = Convert.ToInt64(ts.TotalMilliseconds);

            // The same timestamp goes into both the signed content and the client id, so the two
            // always agree.
            string signContent = "clientId" + productKey + "." + deviceName + "deviceName" + deviceName + "productKey" + productKey + "timestamp" + timestamp1;
            Password = hmacSha256(signContent, deviceSecret);
            Clientid = productKey + "." + deviceName + "|timestamp=" + timestamp1 + ",_v=paho-c-1.0.0,securemode=3,signmethod=hmacsha256|";
            return true;
        }

        public static string hmacSha256(string plainText, string key)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // The result is uppercase hex with the dashes removed, so a 32-byte hash gives 64
            // characters.
            return BitConverter.ToString(new HMACSHA256(encoding.GetBytes(key)).ComputeHash(encoding.GetBytes(plainText))).Replace("-", string.Empty);
        }
    }
}
