/*
 * Provides UTF-8 text request and reply helpers over a NetworkStream that swallow exceptions.
 * ReadString returns whatever one Read delivers, up to length bytes, and returns an empty string
 * on error.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace MIBENIX.Connect
{
    public static class NetworkStreamExtensions
    {
        public static string ReadString(this NetworkStream stream, int length = 4096) {
            var buffer = new byte[length];
            try
            {
                var bytes = stream.Read(buffer, 0, buffer.Length);
                return Encoding.UTF8.GetString(buffer, 0, bytes);
            }
            catch (Exception) { }
            return string.Empty;
        }
        public static void WriteString(this NetworkStream stream, string message)
        {
            try
            {
                var buffer = Encoding.UTF8.GetBytes(message);
                stream.Write(buffer, 0, buffer.Length);
            }
            catch(Exception) { }
        }
        /// <summary>
        /// Write errors are ignored, so the result is whatever the read returns, which is empty on
        /// failure.
        /// </summary>
        public static string WriteThenReadString(this NetworkStream stream, string message, int responseLength = 4096) {
            stream.WriteString(message);
            return stream.ReadString(responseLength);
        }
    }
}
