using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace ZaltaRio.FP
{
    /// <summary>
    /// Stands in, under Mono, for what .NET's SerialPort does and Mono's does not: Mono never raises
    /// DataReceived, and its ReceivedBytesThreshold and DiscardNull setters throw NotImplementedException
    /// (callers skip them when Mono is true). Prati watches the port while it is open and raises DataReceived
    /// (Chars) through the port's own OnDataReceived whenever new bytes have come in.
    /// </summary>
    internal static class MonoSerialPort
    {
        internal static readonly bool Mono = Type.GetType("Mono.Runtime") != null;

        internal static void Prati(SerialPort port)
        {
            if (!Mono) return;
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            object[] chars = { Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null) };
            new Thread(() =>
            {
                // Waits for the port to be opened, then follows it until it is closed.
                bool bioOtvoren = false;
                int procitano = 0;
                while (true)
                {
                    int ima;
                    try
                    {
                        if (!port.IsOpen) { if (bioOtvoren) return; Thread.Sleep(100); continue; }
                        bioOtvoren = true;
                        ima = port.BytesToRead;
                    }
                    catch (Exception) { return; }
                    if (ima > procitano) raise.Invoke(port, chars);
                    try { procitano = port.IsOpen ? port.BytesToRead : 0; } catch (Exception) { return; }
                    Thread.Sleep(20);
                }
            }) { IsBackground = true, Name = "DataReceived " + port.PortName }.Start();
        }
    }
}
