/*
 * Value-type records for configuration data: pages and their controls, translations, grid settings
 * entries, front panel settings and per-country grid defaults. Being structs, they are copied on
 * assignment, but array fields such as Controls and the GridDefaults arrays are references, so the
 * copies share the same arrays.
 */
using System;

namespace TortaRia
{
    public struct PageEntry
    {
        public int ID;
        public string Title;
        public string PageID;
        public int Level;
        /// <summary>
        /// Null until assigned, as is every array field in a default-initialised struct.
        /// </summary>
        public ControlList[] Controls;
    }

    public struct PageList
    {
        public int ID;
        public string Title;
        public string PageID;
        public int Level;
        public string ExpertMode;
    }

    public struct Translation
    {
        public int ID;
        public string ControlID;
        public string StringValue;
    }

    public struct GridSettingsEntry
    {
        public int Index;
        public string Var;
        public string VarType;
        public int Column;
        public string TextString;
    }

    public struct ControlList
    {
        public string Type;
        public string String1;
        public string String2;
        public string String3;
        public string SubType;
        public string Var;
        public string VarType;
        public char VarAddress;
        public string ReadType;
        public int X;
        public int Y;
        public int Height;
        public int Width;
        public string Data;
    }

    public struct FrontPanelSettingsEntry
    {
        public string String1;
        public string Var;
        public string VarType;
        public char VarAddress;
        public string Data;
    }

    public struct GridDefaults
    {
        public int CountryCode;
        public int IndividualPassword;
        /// <summary>
        /// Nothing here keeps InvModel, MinValue, Values and MaxValue the same length, or keeps
        /// each value between its minimum and maximum.
        /// </summary>
        public int[] InvModel;
        public int[] MinValue;
        public int[] Values;
        public int[] MaxValue;
    }
}
