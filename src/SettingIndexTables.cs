/*
 * Holds static lookup tables that turn a setting's display label into an integer index, in expert
 * and grid variants numbered 1 to 6. Each table is a Dictionary filled by a collection initializer
 * when the class is first used. For example, ExpertSettings1["Ramp Rate"] gives 8 while
 * GridSettings1["Ramp Rate"] gives 9, so the table chosen decides the number. Labels must match
 * exactly and case-sensitively under the default string comparer, and the indexer throws
 * KeyNotFoundException for a missing label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// The fields are internal, static and not readonly, so any code in the assembly can add, remove or
/// replace entries, and every reader sees the change. A repeated key in any initializer would make
/// Add throw, which fails the type initializer on first access.
/// </summary>
internal class SettingIndexTables
{
    /// <summary>
    /// Indexes 0–6 and 8–16 run in order and 7 is unused. The frequency-watt, A8–A11, derate,
    /// power-factor and VAR entries fill 17–19 and 25–49, with 64, 78–80 and 85 after them. Listing
    /// order is not index order (Power Factor 45 appears before Frequency Watt Interval 17); only
    /// the key lookup matters.
    /// </summary>
    internal static Dictionary<string, int> ExpertSettings1 = new Dictionary<string, int>() { { "Iso Power Level", 0 }, { "Hard Iso Type", 1 }, { "Soft Iso Type", 2}, { "GFCI Power Level", 3 }, { "GFCI Current Trip", 4 }, { "DC INJ Power Level", 5}, { "DC INJ Current Trip",6},
        { "Ramp Rate", 8 }, { "Auto Restart Mode", 9 }, { "AR Max Attempts", 10 }, { "AR Delay Time", 11 }, { "HV Transfer Point", 12}, { "Wakeup Delay", 13}, { "AC Connect Time", 14},{ "AC Freq Avg Time", 15},{ "Reverse Power Trip", 16}
        ,{"Power Factor",45},{"VAR PU",46},{"VAR PD",47},{"Frequency Watt PU Rate",48},{"Frequency Watt PD Rate",49},{ "Frequency Watt Interval",17},{"Frequency Watt Delay",18},{"Frequency Watt Start Frequency",19},{"Frequency Watt Stop Frequency",25}
        ,{"A8 Voltage",26},{"A8 Reconnect Time",27},{"A9 Voltage",28},{"A9 Reconnect Time",29},{"A27 Voltage",30},{"A27 Reconnect Time",31},{"A10 Voltage",32}
        ,{"A10 Reconnect Time",33},{"A11 Voltage",34},{"A11 Reconnect Time",35},{"Over Frequency Derate Interval",36},{"Over Frequency Derate Delay",37},{"Over Frequency Start Frequency",38},{"Over Frequency Stop Frequency",39}
        ,{"Over Frequency Derate Rate",40},{"Under Frequency Derate Interval",41},{"Under Frequency Derate Delay",42},{"Under Frequency Start Frequency",43},{"Under Frequency Stop Frequency",44},{"Under Frequency Derate Rate",64},{"Balance Level",78},{"96 % Setting",79},{"97 % Setting",80},{"98 % Setting",85} };

    /// <summary>
    /// Indexes run without gaps from 0 to 16. Some labels are spelled differently from the expert
    /// tables (Ac Connect Time and AcFreqAvgTime here, against AC Connect Time and AC Freq Avg
    /// Time), so a label taken from one table may not be found in the other.
    /// </summary>
    internal static Dictionary<string, int> GridSettings1 = new Dictionary<string, int>() { { "Grid Code", 0 }, { "Grid Voltage LS", 1 }, { "Grid Voltage US", 2}, { "Grid Voltage LC", 3}, { "Grid Voltage UC", 4 }, { "Ac Freq Low", 5}, { "Ac Freq High", 6}, { "Export Power", 7},
        { "Import Power", 8}, { "Ramp Rate", 9}, { "Dis Conn Time", 10}, { "Conn Time", 11 }, { "Hv Connect", 12}, { "Wakeup Delay", 13 }, { "Ac Connect Time", 14}, { "AcFreqAvgTime", 15}, {"Reverse Power Trip", 16}};

    /// <summary>
    /// Keeps 0–6, 17–19, 25 and 36–49 from ExpertSettings1 but maps nothing at 8–16 or 26–35.
    /// A27–A32 take the voltage/reconnect pairs 50–61, so A27 Voltage is 50 and A32 Reconnect Time
    /// is 61. Balance Level and the percent entries move to 69–72, while Under Frequency Derate
    /// Rate stays at 64.
    /// </summary>
    internal static Dictionary<string, int> ExpertSettings2 = new Dictionary<string, int>() { { "Iso Power Level", 0 }, { "Hard Iso Type", 1 }, { "Soft Iso Type", 2}, { "GFCI Power Level", 3 }, { "GFCI Current Trip", 4 }, { "DC INJ Power Level", 5}, { "DC INJ Current Trip",6}, {"Power Factor",45},{"VAR PU",46},{"VAR PD",47}
        ,{"Frequency Watt PU Rate",48},{"Frequency Watt PD Rate",49},{"Frequency Watt Interval",17},{"Frequency Watt Delay",18},{"Frequency Watt Start Frequency",19},{"Frequency Watt Stop Frequency",25}
        ,{"Over Frequency Derate Interval",36},{"Over Frequency Derate Delay",37},{"Over Frequency Start Frequency",38},{"Over Frequency Stop Frequency",39},{"Over Frequency Derate Rate",40},{"Under Frequency Derate Interval",41}
        ,{"Under Frequency Derate Delay",42},{"Under Frequency Start Frequency",43},{"Under Frequency Stop Frequency",44},{"A27 Voltage",50},{"A27 Reconnect Time",51},{"A28 Voltage",52},{"A28 Reconnect Time",53}
        ,{"A29 Voltage",54},{"A29 Reconnect Time",55},{"A30 Voltage",56},{"A30 Reconnect Time",57},{"A31 Voltage",58},{"A31 Reconnect Time",59},{"A32 Voltage",60},{"A32 Reconnect Time",61},{"Under Frequency Derate Rate",64},{"Balance Level",69},
    {"96 % Setting",70},{"97 % Setting",71},{ "98 % Setting", 72 }};

    /// <summary>
    /// Matches GridSettings1 for 0–13, then has nothing at 14 and maps Start Up Time to 15. Reverse
    /// Power Trip moves from 16 to 34, with Soft Start Time at 35.
    /// </summary>
    internal static Dictionary<string, int> GridSettings2 = new Dictionary<string, int>() { { "Grid Code", 0 }, { "Grid Voltage LS", 1 }, { "Grid Voltage US", 2}, { "Grid Voltage LC", 3}, { "Grid Voltage UC", 4 }, { "Ac Freq Low", 5}, { "Ac Freq High", 6}, { "Export Power", 7},
        { "Import Power", 8}, { "Ramp Rate", 9}, { "Dis Conn Time", 10}, { "Conn Time", 11 }, { "Hv Connect", 12}, { "Wakeup Delay", 13 }, { "Start Up Time", 15}, { "Reverse Power Trip", 34}, {"Soft Start Time", 35}};

    /// <summary>
    /// Same as ExpertSettings1 except that HV Transfer Point (12) and Wakeup Delay (13) are absent,
    /// and 30 and 31 are labelled A25 instead of A27.
    /// </summary>
    internal static Dictionary<string, int> ExpertSettings3 = new Dictionary<string, int>() { { "Iso Power Level", 0 }, { "Hard Iso Type", 1 }, { "Soft Iso Type", 2}, { "GFCI Power Level", 3 }, { "GFCI Current Trip", 4 }, { "DC INJ Power Level", 5}, { "DC INJ Current Trip",6},
        { "Ramp Rate", 8 }, { "Auto Restart Mode", 9 }, { "AR Max Attempts", 10 }, { "AR Delay Time", 11 }, { "AC Connect Time", 14},{ "AC Freq Avg Time", 15},{ "Reverse Power Trip", 16}
        ,{"Power Factor",45},{"VAR PU",46},{"VAR PD",47},{"Frequency Watt PU Rate",48},{"Frequency Watt PD Rate",49},{ "Frequency Watt Interval",17},{"Frequency Watt Delay",18},{"Frequency Watt Start Frequency",19},{"Frequency Watt Stop Frequency",25}
        ,{"A8 Voltage",26},{"A8 Reconnect Time",27},{"A9 Voltage",28},{"A9 Reconnect Time",29},{"A25 Voltage",30},{"A25 Reconnect Time",31},{"A10 Voltage",32}
        ,{"A10 Reconnect Time",33},{"A11 Voltage",34},{"A11 Reconnect Time",35},{"Over Frequency Derate Interval",36},{"Over Frequency Derate Delay",37},{"Over Frequency Start Frequency",38},{"Over Frequency Stop Frequency",39}
        ,{"Over Frequency Derate Rate",40},{"Under Frequency Derate Interval",41},{"Under Frequency Derate Delay",42},{"Under Frequency Start Frequency",43},{"Under Frequency Stop Frequency",44},{"Under Frequency Derate Rate",64},{"Balance Level",78},{"96 % Setting",79},{"97 % Setting",80},{"98 % Setting",85} };

    /// <summary>
    /// Same as GridSettings1 without Export Power and Import Power, so 7 and 8 have no label here
    /// and looking up either label throws.
    /// </summary>
    internal static Dictionary<string, int> GridSettings3 = new Dictionary<string, int>() { { "Grid Code", 0 }, { "Grid Voltage LS", 1 }, { "Grid Voltage US", 2}, { "Grid Voltage LC", 3}, { "Grid Voltage UC", 4 }, { "Ac Freq Low", 5}, { "Ac Freq High", 6},
        { "Ramp Rate", 9}, { "Dis Conn Time", 10}, { "Conn Time", 11 }, { "Hv Connect", 12}, { "Wakeup Delay", 13}, { "Ac Connect Time", 14}, { "AcFreqAvgTime", 15}, {"Reverse Power Trip", 16}};

    /// <summary>
    /// Same indexes as ExpertSettings2, but the pairs at 50–61 are labelled A25 through A30. A27
    /// Voltage is therefore 54 here against 50 in ExpertSettings2.
    /// </summary>
    internal static Dictionary<string, int> ExpertSettings4 = new Dictionary<string, int>() { { "Iso Power Level", 0 }, { "Hard Iso Type", 1 }, { "Soft Iso Type", 2}, { "GFCI Power Level", 3 }, { "GFCI Current Trip", 4 }, { "DC INJ Power Level", 5}, { "DC INJ Current Trip",6}, {"Power Factor",45},{"VAR PU",46},{"VAR PD",47}
        ,{"Frequency Watt PU Rate",48},{"Frequency Watt PD Rate",49},{"Frequency Watt Interval",17},{"Frequency Watt Delay",18},{"Frequency Watt Start Frequency",19},{"Frequency Watt Stop Frequency",25}
        ,{"Over Frequency Derate Interval",36},{"Over Frequency Derate Delay",37},{"Over Frequency Start Frequency",38},{"Over Frequency Stop Frequency",39},{"Over Frequency Derate Rate",40},{"Under Frequency Derate Interval",41}
        ,{"Under Frequency Derate Delay",42},{"Under Frequency Start Frequency",43},{"Under Frequency Stop Frequency",44},{"A25 Voltage",50},{"A25 Reconnect Time",51},{"A26 Voltage",52},{"A26 Reconnect Time",53}
        ,{"A27 Voltage",54},{"A27 Reconnect Time",55},{"A28 Voltage",56},{"A28 Reconnect Time",57},{"A29 Voltage",58},{"A29 Reconnect Time",59},{"A30 Voltage",60},{"A30 Reconnect Time",61},{"Under Frequency Derate Rate",64},{"Balance Level",69},
    {"96 % Setting",70},{"97 % Setting",71},{ "98 % Setting", 72 }};

    /// <summary>
    /// Identical keys and indexes to GridSettings2.
    /// </summary>
    internal static Dictionary<string, int> GridSettings4 = new Dictionary<string, int>() { { "Grid Code", 0 }, { "Grid Voltage LS", 1 }, { "Grid Voltage US", 2}, { "Grid Voltage LC", 3}, { "Grid Voltage UC", 4 }, { "Ac Freq Low", 5}, { "Ac Freq High", 6}, { "Export Power", 7},
        { "Import Power", 8}, { "Ramp Rate", 9}, { "Dis Conn Time", 10}, { "Conn Time", 11 }, { "Hv Connect", 12}, { "Wakeup Delay", 13 }, { "Start Up Time", 15}, { "Reverse Power Trip", 34}, {"Soft Start Time", 35}};

    /// <summary>
    /// Entries 0–6 and 8–16 match ExpertSettings1, but Frequency Watt Stop Frequency moves to 20,
    /// A8/A9 take 21–24, and the derate entries take 25–33 and 42. Balance Level and the percent
    /// entries sit at 56–58 and 66, and the power-factor, VAR and frequency-watt rate entries at
    /// 67–72, with 70 unmapped. For example, Power Factor is 67 here against 45 in ExpertSettings1.
    /// There are no A10 or A11 entries.
    /// </summary>
    internal static Dictionary<string, int> ExpertSettings5 = new Dictionary<string, int>() { { "Iso Power Level", 0 }, { "Hard Iso Type", 1 }, { "Soft Iso Type", 2}, { "GFCI Power Level", 3 }, { "GFCI Current Trip", 4 }, { "DC INJ Power Level", 5}, { "DC INJ Current Trip",6},
        { "Ramp Rate", 8 }, { "Auto Restart Mode", 9 }, { "AR Max Attempts", 10 }, { "AR Delay Time", 11 }, { "HV Transfer Point", 12}, { "Wakeup Delay", 13}, { "AC Connect Time", 14},{ "AC Freq Avg Time", 15},{ "Reverse Power Trip", 16}
        ,{"Frequency Watt Interval",17},{"Frequency Watt Delay",18},{"Frequency Watt Start Frequency",19},{"Frequency Watt Stop Frequency",20}
        ,{"A8 Voltage",21},{"A8 Reconnect Time",22},{"A9 Voltage",23},{"A9 Reconnect Time",24},{"Over Frequency Derate Interval",25},{"Over Frequency Derate Delay",26},{"Over Frequency Start Frequency",27},{"Over Frequency Stop Frequency",28}
        ,{"Over Frequency Derate Rate",29},{"Under Frequency Derate Interval",30},{"Under Frequency Derate Delay",31},{"Under Frequency Start Frequency",32},{"Under Frequency Stop Frequency",33}, {"Under Frequency Derate Rate",42},{"Balance Level",56}
        ,{"96 % Setting",57},{"97 % Setting",58},{"98 % Setting",66},{"Power Factor",67},{"VAR PU",68},{"VAR PD",69},{"Frequency Watt PU Rate",71},{"Frequency Watt PD Rate",72}};

    /// <summary>
    /// Follows GridSettings2 up to 13, then uses the label Startup Time (not Start Up Time) at 14,
    /// Reverse Power Trip at 27 and Soft Start Time at 28. It adds Frequency Correction at 34 and
    /// Hardware Version at 40. Reverse Power Trip thus resolves to 16, 34 or 27 depending on the
    /// grid table used.
    /// </summary>
    internal static Dictionary<string, int> GridSettings5 = new Dictionary<string, int>() { { "Grid Code", 0 }, { "Grid Voltage LS", 1 }, { "Grid Voltage US", 2}, { "Grid Voltage LC", 3}, { "Grid Voltage UC", 4 }, { "Ac Freq Low", 5}, { "Ac Freq High", 6}, { "Export Power", 7},
        { "Import Power", 8}, { "Ramp Rate", 9}, { "Dis Conn Time", 10}, { "Conn Time", 11 }, { "Hv Connect", 12}, { "Wakeup Delay", 13}, { "Startup Time", 14}, { "Reverse Power Trip", 27}, {"Soft Start Time", 28}, {"Frequency Correction", 34}, {"Hardware Version", 40}};

    /// <summary>
    /// Identical keys and indexes to ExpertSettings5.
    /// </summary>
    internal static Dictionary<string, int> ExpertSettings6 = new Dictionary<string, int>() { { "Iso Power Level", 0 }, { "Hard Iso Type", 1 }, { "Soft Iso Type", 2}, { "GFCI Power Level", 3 }, { "GFCI Current Trip", 4 }, { "DC INJ Power Level", 5}, { "DC INJ Current Trip",6},
        { "Ramp Rate", 8 }, { "Auto Restart Mode", 9 }, { "AR Max Attempts", 10 }, { "AR Delay Time", 11 }, { "HV Transfer Point", 12}, { "Wakeup Delay", 13}, { "AC Connect Time", 14},{ "AC Freq Avg Time", 15},{ "Reverse Power Trip", 16}
        ,{"Frequency Watt Interval",17},{"Frequency Watt Delay",18},{"Frequency Watt Start Frequency",19},{"Frequency Watt Stop Frequency",20}
        ,{"A8 Voltage",21},{"A8 Reconnect Time",22},{"A9 Voltage",23},{"A9 Reconnect Time",24},{"Over Frequency Derate Interval",25},{"Over Frequency Derate Delay",26},{"Over Frequency Start Frequency",27},{"Over Frequency Stop Frequency",28}
        ,{"Over Frequency Derate Rate",29},{"Under Frequency Derate Interval",30},{"Under Frequency Derate Delay",31},{"Under Frequency Start Frequency",32},{"Under Frequency Stop Frequency",33}, {"Under Frequency Derate Rate",42},{"Balance Level",56}
        ,{"96 % Setting",57},{"97 % Setting",58},{"98 % Setting",66},{"Power Factor",67},{"VAR PU",68},{"VAR PD",69},{"Frequency Watt PU Rate",71},{"Frequency Watt PD Rate",72}};

}
