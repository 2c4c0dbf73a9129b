// Stand-in for Anti-Cheat Toolkit's obscured types: plain wrappers that hold the value as it is (no encryption).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		/// <summary>
		/// The value sits here unchanged, so a memory editor can alter it unnoticed, unlike
		/// Anti-Cheat Toolkit, whose obscured types report such a change through
		/// ObscuredCheatingDetector.
		/// </summary>
		private int _value;

		private ObscuredInt(int value) { _value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value._value; }
		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input._value + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input._value - 1); }

		public bool Equals(ObscuredInt other) { return _value == other._value; }
		public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
		public override int GetHashCode() { return _value.GetHashCode(); }
		public override string ToString() { return _value.ToString(); }
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		private float _value;

		private ObscuredFloat(float value) { _value = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value._value; }

		public bool Equals(ObscuredFloat other) { return _value.Equals(other._value); }
		public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
		public override int GetHashCode() { return _value.GetHashCode(); }
		public override string ToString() { return _value.ToString(); }
	}

	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		private bool _value;

		private ObscuredBool(bool value) { _value = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value._value; }

		public bool Equals(ObscuredBool other) { return _value == other._value; }
		public override bool Equals(object obj) { return obj is ObscuredBool o && Equals(o); }
		public override int GetHashCode() { return _value.GetHashCode(); }
		public override string ToString() { return _value.ToString(); }
	}
}
