using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Norsarix.DeviceAccess;
using Xunit;

namespace Solar_Installer.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void ReadFrameIsEscapedSentInPiecesAndItsReplyDecoded()
        {
            // Binds to port 0 so the system picks a free loopback port, which is then read back
            // and given to the monitor as a "udp:" address.
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int port = ((IPEndPoint)device.Client.LocalEndPoint).Port;
                Tester3x monitor = new Tester3x(new CommPort("udp:127.0.0.1:" + port, Baud.B19200, Parity.None, 8, StopBits.One), null);
                // Runs the read on another task, because it blocks until a reply arrives and this
                // thread must answer it.
                Task<string> read = Task.Run(() => monitor.ReadVariable("}~", null, '\x0D'));

                List<byte[]> pieces = new List<byte[]>();
                IPEndPoint program = null;
                // Receives datagrams until the last one ends in 0x7E, which is the frame's last
                // byte. Receive also fills program with the sender's endpoint, and the reply is
                // sent to that endpoint.
                do pieces.Add(device.Receive(ref program)); while (pieces.Last().Last() != 0x7E);
                // The joined pieces must form one frame in which each character of "}~" appears as
                // a 0x7D-led pair.
                Assert.Equal(new byte[] { 0x7F, 0xDD, 0x00, 0x02, 0x01, 0x7D, 0x9D, 0x7D, 0x9E, 0x23, 0x7E }, pieces.SelectMany(p => p));
                // The frame is sent in several datagrams, none longer than 8 bytes.
                Assert.All(pieces, p => Assert.True(p.Length <= 8));

                byte[] reply = { 0x7F, 0xDD, 0x20, 0x04, 0x01, 0x7D, 0x9D, 0x7D, 0x9E, 0x01, 0x7D, 0x9F, 0x80, 0x7E };
                device.Send(reply, reply.Length, program);
                // GetResult rethrows a read failure as itself and not wrapped in an
                // AggregateException.
                Assert.Equal("017F", read.GetAwaiter().GetResult());
                // After a successful read the monitor reports 255, which the error-code test below
                // also expects.
                Assert.Equal(255, monitor.LastErrorCode);
            }
        }

        [Fact]
        public void NoReplyGivesNull()
        {
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int port = ((IPEndPoint)device.Client.LocalEndPoint).Port;
                Tester3x monitor = new Tester3x(new CommPort("udp:127.0.0.1:" + port, Baud.B19200, Parity.None, 8, StopBits.One), null);
                // Nothing ever answers on this socket, so a short read timeout lets the unanswered
                // read return null quickly.
                monitor.SerialReadTimeOut = 5;
                Assert.Null(monitor.ReadVariable("SV", null, '\x0D'));
            }
        }

        [Theory]
        [InlineData("I", "FF38", "-200")]
        [InlineData("div10", "0901", "230.5")]
        [InlineData("div100", "0123", "2.91")]
        [InlineData("UI8", "FE", "254")]
        [InlineData("ULI", "000186A0", "100000")]
        [InlineData("ULIdiv100", "000186A0", "1000.00")]
        [InlineData("A", "4142", "AB")]
        [InlineData("B", "0005", "0000000000000101")]
        [InlineData("F", "3F800000", "1.000E+0")]
        [InlineData("H:M", "0087", "2:15")]
        [InlineData("IP", "C0A80001", "192.168.0.1")]
        [InlineData("S", "004F004B0000", "OK\0")]
        [InlineData("UTF8", "4F4B00", "OK")]
        [InlineData("RSFV", "010203", "01.02.03")]
        public void ReadVariableDecodesEachTypeFromTheDevice(string type, string deviceValue, string shown)
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zz", "", deviceValue);
            Assert.Equal(shown, TestApp.Ui(() => TestApp.Common.ReadVariable("zz", type, '\x0D')));
        }

        [Fact]
        public void WriteChangesTheDeviceAndReadsBack()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zw", "", "0000");
            // Under div10, 23.5 is stored as 235, which is 0x00EB.
            Assert.True(TestApp.Ui(() => TestApp.Common.WriteVariable("zw", "div10", "23.5", '\x0D')));
            Assert.Equal("00EB", TestApp.Device.Get(13, "zw"));
            Assert.Equal("23.5", TestApp.Ui(() => TestApp.Common.ReadVariable("zw", "div10", '\x0D')));
        }

        [Fact]
        public void DeviceErrorCodeReachesLastErrorCodeAndTheReadShowsFailure()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zy", "", "0001");
            TestApp.Ui(() =>
            {
                Assert.Equal("1", TestApp.Common.ReadVariable("zy", "I", '\x0D'));
                Assert.Equal(255, TestApp.Common._monitor.LastErrorCode);
                Assert.Equal("----", TestApp.Common.ReadVariable("q!", "I", '\x0D'));
                Assert.Equal(BaseProtocol.error_variable_not_present, TestApp.Common._monitor.LastErrorCode);
            });
        }

        [Fact]
        public void ConversionsKeepSixteenBitsAndSign()
        {
            // "----" converts to -1, the same value the dashes shown for a failed read would give.
            Assert.Equal(-2, BaseProtocol.ToInteger("FFFE"));
            Assert.Equal(-1, BaseProtocol.ToInteger("----"));
            // 70000 is 0x11170, and only the low 16 bits are kept.
            Assert.Equal("1170", BaseProtocol.it4h(70000));
            Assert.Equal("FFFE", BaseProtocol.it4h(-2));
            Assert.Equal(0x4142, BaseProtocol.stoi("AB"));
            // Floats keep four significant digits, with an exponent that is a multiple of 3, so
            // 12345 becomes 12.35E+3.
            Assert.Equal("12.35E+3", BaseProtocol.ToFloat(12345f));
            Assert.Equal("123.0E-3", BaseProtocol.ToFloat(0.123f));
            // Only the last four decimal digits of 12345 survive.
            Assert.Equal("2345", BaseProtocol.it4hBCD(12345));
        }
    }
}
