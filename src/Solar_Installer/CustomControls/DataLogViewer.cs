/*
 * Plain data records for three kinds of log rows: event entries, daily totals and per-minute
 * readings. Every property is a string with an auto-implemented getter and setter and no checks,
 * so values stay as text and an unset property is null. A caller wanting numbers must parse them
 * itself.
 */
using System.Windows.Forms;
using Solar_Installer;

namespace Solar_Installer.CustomControls
{
    public class EventLogRecord
    {
        public string Date { get; set; }
        public string Events { get; set; }
    }

    public class DailyLogRecord
    {
        public string Date { get; set; }
        public string EnergyToday { get; set; }
        public string HrsExporting { get; set; }
        public string SolarInsolation { get; set; }
        public string PowerMeter { get; set; }
        public string HotwaterToday { get; set; }
        public string ExportedToday { get; set; }
        public string ImportedToday { get; set; }
    }

    /// <summary>
    /// Carries output, grid and hot-water readings, two PV voltage/current pairs with their input
    /// powers, board temperatures and three numbered inputs. Nothing here computes a power from the
    /// volts and current stored beside it.
    /// </summary>
    public class MinuteLogRecord
    {
        public string Date { get; set; }
        public string OutputPower { get; set; }
        public string OutputVolts { get; set; }
        public string PVAVolts { get; set; }
        public string PVACurr { get; set; }
        public string InputPower { get; set; }
        public string PV2Volts { get; set; }
        public string PV2Curr { get; set; }
        public string Input2Power { get; set; }
        public string OutputCurr { get; set; }
        public string ACFreq { get; set; }
        public string ACInputDCVolts { get; set; }
        public string ACPcbTemp { get; set; }
        public string DCPcbTemp { get; set; }
        public string DC2PcbTemp { get; set; }
        public string OperState { get; set; }
        public string Input1 { get; set; }
        public string Input2 { get; set; }
        public string Input3 { get; set; }
        public string HotwaterPower { get; set; }
        public string GridPower { get; set; }
    }
}
