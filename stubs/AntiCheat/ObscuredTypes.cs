// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat): obscured numbers that behave as the plain values they hold.
using System;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
    {
        /// <summary>
        /// The value is held unencrypted; Anti-Cheat Toolkit keeps it encrypted with a crypto key
        /// and checks it for tampering.
        /// </summary>
        [SerializeField] private int hiddenValue;

        public ObscuredInt(int value) { hiddenValue = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.hiddenValue; }
        public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt(v.hiddenValue + 1); }
        public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt(v.hiddenValue - 1); }

        public bool Equals(ObscuredInt other) { return hiddenValue == other.hiddenValue; }
        public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
        public string ToString(string format, IFormatProvider provider) { return hiddenValue.ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
    {
        [SerializeField] private float hiddenValue;

        public ObscuredFloat(float value) { hiddenValue = value; }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.hiddenValue; }

        public bool Equals(ObscuredFloat other) { return hiddenValue.Equals(other.hiddenValue); }
        public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
        public override int GetHashCode() { return hiddenValue.GetHashCode(); }
        public override string ToString() { return hiddenValue.ToString(); }
        public string ToString(string format) { return hiddenValue.ToString(format); }
        public string ToString(string format, IFormatProvider provider) { return hiddenValue.ToString(format, provider); }
    }

    /// <summary>
    /// Keys and values go straight to PlayerPrefs, so they are stored as plain values that
    /// PlayerPrefs can read; the toolkit's ObscuredPrefs encrypts both.
    /// </summary>
    public static class ObscuredPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static float GetFloat(string key, float defaultValue = 0f) { return PlayerPrefs.GetFloat(key, defaultValue); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        static Action detected;

        static ObscuredCheatingDetector() { Host.Resetting += () => detected = null; }

        public static void StartDetection(Action callback) { detected = callback; }

        // Stand-in only: the host tells the detector that cheating was seen.
        public static void ReportCheat() { if (detected != null) detected(); }
    }
}
