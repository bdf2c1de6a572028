using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;

namespace Norsarix.DeviceAccess
{
    public static class Baud
    {
        public const int B19200 = 19200;
    }

    /// <summary>
    /// The link to the device: a COM name opens a serial port; a "udp:host:port" name exchanges the
    /// same bytes as UDP datagrams with that host.
    /// </summary>
    public class CommPort
    {
        public string PortName;
        public int BaudRate;
        public Parity Parity;
        public Handshake Handshake = Handshake.None;
        public int ReadTimeout = SerialPort.InfiniteTimeout;
        public int WriteTimeout = SerialPort.InfiniteTimeout;
        public int ReadBufferSize = 4096;
        public int WriteBufferSize = 2048;

        private int _dataBits;
        private StopBits _stopBits;
        private SerialPort _serial;
        private UdpClient _udp;
        private Queue<byte> _received = new Queue<byte>();
        private bool _dataReceived;

        public CommPort(string portName, int baud, Parity parity, int dataBits, StopBits stopBits)
        {
            PortName = portName;
            BaudRate = baud;
            Parity = parity;
            _dataBits = dataBits;
            _stopBits = stopBits;
        }

        /// <summary>
        /// True once bytes have arrived since it was cleared. Bytes already waiting count too, since
        /// Mono never raises DataReceived.
        /// </summary>
        public bool boolSerialDataReceived
        {
            get
            {
                if (_udp != null)
                    return _dataReceived || _received.Count > 0 || _udp.Available > 0;
                return _dataReceived || (_serial != null && _serial.IsOpen && _serial.BytesToRead > 0);
            }
            set { _dataReceived = value; }
        }

        public bool IsOpen
        {
            get { return _udp != null || (_serial != null && _serial.IsOpen); }
        }

        public void Open()
        {
            if (PortName.StartsWith("udp:"))
            {
                string[] parts = PortName.Split(':');
                _udp = new UdpClient();
                _udp.Connect(parts[1], int.Parse(parts[2]));
                return;
            }
            _serial = new SerialPort(PortName, BaudRate, Parity, _dataBits, _stopBits);
            _serial.Handshake = Handshake;
            _serial.ReadTimeout = ReadTimeout;
            _serial.WriteTimeout = WriteTimeout;
            _serial.ReadBufferSize = ReadBufferSize;
            _serial.WriteBufferSize = WriteBufferSize;
            _serial.DataReceived += delegate { _dataReceived = true; };
            _serial.Open();
        }

        public void Close()
        {
            if (_udp != null)
                _udp.Close();
            if (_serial != null)
                _serial.Close();
            _udp = null;
            _serial = null;
            _received.Clear();
        }

        public void DiscardInBuffer()
        {
            if (_serial != null)
            {
                _serial.DiscardInBuffer();
                return;
            }
            _received.Clear();
            while (_udp != null && _udp.Available > 0)
            {
                System.Net.IPEndPoint from = null;
                _udp.Receive(ref from);
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (_serial != null)
            {
                _serial.Write(buffer, offset, count);
                return;
            }
            byte[] datagram = new byte[count];
            Array.Copy(buffer, offset, datagram, 0, count);
            _udp.Send(datagram, count);
        }

        /// <summary>
        /// Throws TimeoutException when nothing arrives within ReadTimeout.
        /// </summary>
        public int ReadByte()
        {
            if (_serial != null)
                return _serial.ReadByte();
            if (_received.Count == 0)
            {
                _udp.Client.ReceiveTimeout = ReadTimeout < 0 ? 0 : ReadTimeout;
                System.Net.IPEndPoint from = null;
                try
                {
                    foreach (byte b in _udp.Receive(ref from))
                        _received.Enqueue(b);
                }
                catch (SocketException ex)
                {
                    if (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.WouldBlock)
                        throw new TimeoutException();
                    throw;
                }
            }
            return _received.Dequeue();
        }
    }
}
