// Stand-in for the inverter, the device Solar Installer configures (its micros at addresses 0x01,
// 0x0C and 0x0D). It answers BaseProtocol's frames over UDP on 127.0.0.1, which the program reaches
// through CommPort's "udp:" port names. Its variables and logs are loaded from device.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace InverterStandIn
{
    public class Device
    {
        private class Variable
        {
            public int Address;
            public string Name;
            public string Ext;
            public string Value;
        }

        private const int FlashFrameSize = 88;
        private const int FramesInFlash = 6150;

        private int port;
        private object sync = new object();
        private List<Variable> variables = new List<Variable>();
        private Dictionary<string, List<string>> logs = new Dictionary<string, List<string>>();
        private Dictionary<string, int> logPositions = new Dictionary<string, int>();
        private byte[] flashImage = new byte[FlashFrameSize * FramesInFlash];
        private byte[] programFlash = new byte[0x40000];
        private string kermitFile;
        private List<byte> kermitData;
        private UdpClient udp;
        private Thread thread;
        private volatile bool running;

        public bool BootloaderMode;
        public Dictionary<string, byte[]> ReceivedFiles = new Dictionary<string, byte[]>();

        public Device(int port, string dataFile, bool bootloaderMode)
        {
            this.port = port;
            BootloaderMode = bootloaderMode;

            for (int i = 0; i < flashImage.Length; i++)
            {
                flashImage[i] = (byte)(i % 251);
            }
            for (int i = 0; i < programFlash.Length; i++)
            {
                programFlash[i] = 0xFF;
            }

            foreach (string line in File.ReadAllLines(dataFile))
            {
                if (line.Trim() == "" || line.StartsWith("#"))
                    continue;
                string[] fields = line.Split('\t');
                if (fields[0] == "VAR")
                {
                    Set(int.Parse(fields[1]), DecodeName(fields[2]), fields[3], fields[4]);
                }
                else if (fields[0] == "LOG")
                {
                    string log = fields[1].ToUpper();
                    if (!logs.ContainsKey(log))
                        logs[log] = new List<string>();
                    logs[log].Add(fields[2].ToUpper());
                }
            }
        }

        public void Start()
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            udp.Client.ReceiveTimeout = 200;
            running = true;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            running = false;
            thread.Join();
            udp.Close();
        }

        public string Get(int address, string name, string extHex = "")
        {
            lock (sync)
            {
                foreach (Variable v in variables)
                {
                    if (v.Address == address && v.Name == name && v.Ext == extHex.ToUpper())
                        return v.Value;
                }
                return null;
            }
        }

        public void Set(int address, string name, string extHex, string valueHex)
        {
            lock (sync)
            {
                foreach (Variable v in variables)
                {
                    if (v.Address == address && v.Name == name && v.Ext == extHex.ToUpper())
                    {
                        v.Value = valueHex.ToUpper();
                        return;
                    }
                }
                variables.Add(new Variable { Address = address, Name = name, Ext = extHex.ToUpper(), Value = valueHex.ToUpper() });
            }
        }

        // A name char is either literal or written \xHH, e.g. "V\xF0".
        private static string DecodeName(string text)
        {
            string name = "";
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 3 < text.Length && text[i + 1] == 'x')
                {
                    name += (char)int.Parse(text.Substring(i + 2, 2), NumberStyles.HexNumber);
                    i += 3;
                }
                else
                {
                    name += text[i];
                }
            }
            return name;
        }

        // The program writes a frame in pieces of at most 8 bytes, one datagram each; they are
        // joined from the start byte 0x7F to the end '~'.
        private void Run()
        {
            List<byte> frame = new List<byte>();
            while (running)
            {
                IPEndPoint from = null;
                byte[] datagram;
                try
                {
                    datagram = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                foreach (byte b in datagram)
                {
                    if (b == 0x7F)
                        frame.Clear();
                    frame.Add(b);
                    if (frame[0] != 0x7F)
                    {
                        frame.Clear();
                    }
                    else if (b == '~')
                    {
                        byte[] reply;
                        try
                        {
                            reply = Answer(frame);
                        }
                        catch (Exception)
                        {
                            reply = null;
                        }
                        if (reply != null)
                            udp.Send(reply, reply.Length, from);
                        frame.Clear();
                    }
                }
            }
        }

        private byte[] Answer(List<byte> frame)
        {
            // Unescape: 0x7D, b + 0x20 stands for b.
            List<byte> raw = new List<byte>();
            for (int i = 1; i < frame.Count - 1; i++)
            {
                if (frame[i] == 0x7D)
                    raw.Add((byte)(frame[++i] - 0x20));
                else
                    raw.Add(frame[i]);
            }
            // address, flags, length, type, data[length], checksum
            if (raw.Count < 5 || raw.Count != raw[2] + 5)
                return null;
            int sum = 0;
            for (int i = 0; i < raw.Count - 1; i++)
                sum = OnesComplementAdd(sum, raw[i]);
            if ((~sum & 0xFF) != raw[raw.Count - 1])
                return null;

            int address = raw[0] >> 4;
            int type = raw[3];
            string data = "";
            for (int i = 4; i < raw.Count - 1; i++)
                data += (char)raw[i];
            if (data.Length < 2)
                return Encode(address, 0x30, type, "\x02");

            int error;
            string reply;
            lock (sync)
            {
                reply = Handle(address, type, data.Substring(0, 2), data.Substring(2), out error);
            }
            if (reply == null)
                return Encode(address, 0x30, type, ((char)error).ToString());
            return Encode(address, 0x20, type, reply);
        }

        private string Handle(int address, int type, string name, string rest, out int error)
        {
            error = 0;
            string restHex = ToHex(rest);

            if (type >= 0xE0 && type <= 0xE3)
            {
                // Bootloader.cs: {W page, {I information, {X leave, {E erase.
                if (!BootloaderMode)
                {
                    error = 2;
                    return null;
                }
                switch (type)
                {
                    case 0xE0:
                        int pageAddress = (rest[0] << 24) | (rest[1] << 16) | (rest[2] << 8) | rest[3];
                        for (int i = 4; i < rest.Length; i++)
                            programFlash[pageAddress + i - 4] = (byte)rest[i];
                        return name;
                    case 0xE1:
                        uint hash = 0;
                        foreach (byte b in programFlash)
                            hash += b;
                        string pid = Get(address, "??");
                        string info = "";
                        info += (char)(pid == null ? 0 : int.Parse(pid, NumberStyles.HexNumber) & 0xFF);
                        info += "\x1E\x97";     // signature
                        info += (char)128;      // page size
                        info += (char)10;       // bootloader version
                        info += (char)0;
                        info += FromHex(hash.ToString("X8"));
                        return name + info;
                    case 0xE2:
                        BootloaderMode = false;
                        return name;
                    default:
                        for (int i = 0; i < programFlash.Length; i++)
                            programFlash[i] = 0xFF;
                        return name;
                }
            }

            if (type == 0x01)
            {
                switch (name)
                {
                    case "LB":
                        // The next record of the log opened by LA, newest first; then end of log.
                        int position;
                        logPositions.TryGetValue(restHex, out position);
                        if (!logs.ContainsKey(restHex) || position >= logs[restHex].Count)
                        {
                            error = 7;
                            return null;
                        }
                        logPositions[restHex] = position + 1;
                        return name + FromHex(logs[restHex][position]);
                    case "FR":
                        int frameNumber = rest.Length == 2 ? (rest[0] << 8) | rest[1] : FramesInFlash;
                        if (frameNumber >= FramesInFlash)
                        {
                            error = 3;
                            return null;
                        }
                        string flashFrame = "";
                        for (int i = 0; i < FlashFrameSize; i++)
                            flashFrame += (char)flashImage[frameNumber * FlashFrameSize + i];
                        return name + flashFrame;
                    case "rt":
                        return name + "OK";
                    case "{W":
                        if (rest.Length == 1)
                        {
                            // WiFiBootloader's step byte and the state it waits for.
                            int state = 0;
                            switch ((int)rest[0])
                            {
                                case 1: state = 3; break;
                                case 4: state = 5; break;
                                case 6: state = 7; break;
                                case 8: state = 9; break;
                            }
                            return name + (char)(state >> 8) + (char)(state & 0xFF);
                        }
                        return name + Kermit(rest);
                }
                Variable read = Find(address, name, restHex);
                if (read == null)
                    return null;
                return name + FromHex(read.Value);
            }

            if (type == 0x03)
            {
                switch (name)
                {
                    case "{}":
                        if (restHex == "DEAD")
                            BootloaderMode = true;
                        return name;
                    case "VC":
                        // Starts a battery measurement (Common.ReadRTCBatteryVolatge); the
                        // voltage stays.
                        return name;
                    case "LA":
                        logPositions[restHex] = 0;
                        return name;
                    case "LD":
                        logs.Remove(restHex);
                        return name;
                    case "FW":
                        int frameNumber = rest.Length == 2 + FlashFrameSize ? (rest[0] << 8) | rest[1] : FramesInFlash;
                        if (frameNumber >= FramesInFlash)
                        {
                            error = 4;
                            return null;
                        }
                        for (int i = 0; i < FlashFrameSize; i++)
                            flashImage[frameNumber * FlashFrameSize + i] = (byte)rest[2 + i];
                        return name;
                }
                Variable written = Find(address, name, restHex);
                if (written == null)
                    return null;
                written.Value = restHex.Substring(written.Ext.Length);
                return name;
            }

            error = 2;
            return null;
        }

        // The variable whose extension is the longest one that begins the request's data.
        private Variable Find(int address, string name, string restHex)
        {
            Variable found = null;
            foreach (Variable v in variables)
            {
                if (v.Address == address && v.Name == name && restHex.StartsWith(v.Ext) &&
                    (found == null || v.Ext.Length > found.Ext.Length))
                    found = v;
            }
            return found;
        }

        // One Kermit packet from WiFiBootloader: F names the file, D carries its data, Z ends it.
        // Each is acknowledged with a Y packet of the same sequence number.
        private string Kermit(string packet)
        {
            int start = packet.IndexOf('\x01');
            char sequence = packet[start + 2];
            char kind = packet[start + 3];
            string data = packet.Substring(start + 4, packet[start + 1] - 32 - 3);
            switch (kind)
            {
                case 'F':
                    kermitFile = data;
                    kermitData = new List<byte>();
                    break;
                case 'D':
                    for (int i = 0; i < data.Length; i++)
                    {
                        int c = data[i];
                        if (c == '#')
                        {
                            c = data[++i];
                            if ((c & 0x7F) != '#')
                                c ^= 0x40;
                        }
                        kermitData.Add((byte)c);
                    }
                    break;
                case 'Z':
                    ReceivedFiles[kermitFile] = kermitData.ToArray();
                    break;
            }
            string ack = "" + (char)(3 + 32) + sequence + 'Y';
            int check = 0;
            foreach (char c in ack)
                check += c;
            check = (check + ((check & 0xC0) >> 6)) & 0x3F;
            return "\x01" + ack + (char)(check + 32) + "\r";
        }

        // A reply from the queried address to the program (0x0D).
        private static byte[] Encode(int address, int flags, int type, string data)
        {
            List<byte> frame = new List<byte>();
            frame.Add(0x7F);
            string fields = "" + (char)((0x0D << 4) | address) + (char)flags + (char)data.Length + (char)type + data;
            int sum = 0;
            foreach (char c in fields)
            {
                AppendEscaped(frame, c);
                sum = OnesComplementAdd(sum, c);
            }
            AppendEscaped(frame, (char)(~sum & 0xFF));
            frame.Add((byte)'~');
            return frame.ToArray();
        }

        private static void AppendEscaped(List<byte> frame, char c)
        {
            if (c == 0x7D || c == 0x7E || c == 0x7F)
            {
                frame.Add(0x7D);
                frame.Add((byte)(c + 0x20));
            }
            else
            {
                frame.Add((byte)c);
            }
        }

        private static int OnesComplementAdd(int checksum, int c)
        {
            checksum += c & 0xFF;
            if (checksum < 256)
                return checksum;
            return checksum - 0xFF;
        }

        private static string ToHex(string chars)
        {
            string hex = "";
            foreach (char c in chars)
                hex += ((int)c).ToString("X2");
            return hex;
        }

        private static string FromHex(string hex)
        {
            string chars = "";
            for (int i = 0; i + 1 < hex.Length; i += 2)
                chars += (char)int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber);
            return chars;
        }
    }
}
