using System;

namespace LitJson
{
	/// <summary>
	/// When a JsonIgnore attribute skips its member. The flags combine, so a member can be skipped
	/// in one direction only or in both.
	/// </summary>
	[Flags]
	public enum JsonIgnoreWhen
	{
		Serializing = 1,
		Deserializing = 2
	}
}
