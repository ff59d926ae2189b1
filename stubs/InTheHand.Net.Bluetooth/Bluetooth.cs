// Stand-in for the Bluetooth stack (the InTheHand.Net.Bluetooth package), only the members that
// strikeKeyboardMain calls. The paired modules are listed in the text file named by the environment
// variable BLUETOOTH_DEVICES, a line each: NAME ADDRESS PAIRED(yes/no) PORT. A link to a module is a
// TCP connection to 127.0.0.1 on its port. With no such file the adapter counts as switched off.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using InTheHand.Net.Bluetooth;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress : IComparable<BluetoothAddress>
    {
        private readonly ulong value;

        public BluetoothAddress(byte[] address)
        {
            var bytes = new byte[8];
            Array.Copy(address, bytes, Math.Min(address.Length, 8));
            value = BitConverter.ToUInt64(bytes, 0) & 0xFFFFFFFFFFFFUL;
        }

        /// <summary>Twelve hex digits, with or without ':' between the bytes.</summary>
        public static BluetoothAddress Parse(string text)
        {
            return new BluetoothAddress(BitConverter.GetBytes(Convert.ToUInt64(text.Replace(":", ""), 16)));
        }

        public byte[] ToByteArray()
        {
            return BitConverter.GetBytes(value);
        }

        public int CompareTo(BluetoothAddress other)
        {
            return value.CompareTo(other.value);
        }

        public override bool Equals(object obj)
        {
            return obj is BluetoothAddress other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString("X12");
        }
    }

    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            Address = address;
            Service = service;
        }

        public BluetoothAddress Address { get; }
        public Guid Service { get; }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        internal int Port;

        public string DeviceName { get; internal set; }
        public BluetoothAddress DeviceAddress { get; internal set; }
        public bool Authenticated { get; internal set; }
        /// <summary>True while a client of this program holds a link to the module.</summary>
        public bool Connected => BluetoothClient.IsLinked(DeviceAddress);
        /// <summary>0x1F00: uncategorized, the file does not tell the class.</summary>
        public uint ClassOfDevice => 0x1F00;
        /// <summary>
        /// In this stub every module lists only the serial port service; the library reports the
        /// services the device itself offers.
        /// </summary>
        public IReadOnlyCollection<Guid> InstalledServices { get; } = new[] { BluetoothService.SerialPort };
    }

    public class BluetoothClient : IDisposable
    {
        private static readonly HashSet<BluetoothClient> linked = new HashSet<BluetoothClient>();
        private Socket socket;
        private NetworkStream stream;
        private BluetoothAddress address;

        internal static bool IsLinked(BluetoothAddress address)
        {
            // A link whose module has closed its end reads as ready with nothing to read.
            lock (linked) return linked.Any(c => address.Equals(c.address) && c.Connected
                && !(c.socket.Poll(0, SelectMode.SelectRead) && c.socket.Available == 0));
        }

        public bool Connected => socket != null && socket.Connected;

        public IReadOnlyCollection<BluetoothDeviceInfo> DiscoverDevices()
        {
            var file = Environment.GetEnvironmentVariable("BLUETOOTH_DEVICES");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                throw new SocketException((int)SocketError.NetworkDown);
            }
            return File.ReadAllLines(file)
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length >= 4)
                .Select(f => new BluetoothDeviceInfo
                {
                    DeviceName = string.Join(" ", f.Take(f.Length - 3)),
                    DeviceAddress = BluetoothAddress.Parse(f[f.Length - 3]),
                    Authenticated = f[f.Length - 2].Equals("yes", StringComparison.OrdinalIgnoreCase),
                    Port = int.Parse(f[f.Length - 1]),
                })
                .ToList();
        }

        public void Connect(BluetoothEndPoint remoteEP)
        {
            var device = DiscoverDevices().FirstOrDefault(d => d.DeviceAddress.Equals(remoteEP.Address));
            if (device == null || !device.Authenticated || remoteEP.Service != BluetoothService.SerialPort)
            {
                throw new SocketException((int)SocketError.HostUnreachable);
            }
            var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                s.Connect(new IPEndPoint(IPAddress.Loopback, device.Port));
            }
            catch
            {
                s.Close();
                throw;
            }
            socket = s;
            address = device.DeviceAddress;
            lock (linked) linked.Add(this);
        }

        public NetworkStream GetStream()
        {
            if (!Connected)
            {
                throw new InvalidOperationException("Not connected.");
            }
            return stream ?? (stream = new NetworkStream(socket));
        }

        public void Close()
        {
            stream?.Dispose();
            socket?.Close();
            lock (linked) linked.Remove(this);
            socket = null;
            stream = null;
            address = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
