/*
 * Attribute types that mark fields, properties, classes and structs with JSON mapping options:
 * skipping a member in one or both directions, skipping members by name at type level, forcing
 * inclusion, or reading a member under another key. Each one only stores its constructor arguments
 * in read-only properties.
 */
using System;
using System.Collections.Generic;

namespace LitJson
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class JsonIgnore : Attribute
	{
		public JsonIgnoreWhen Usage { get; private set; }

		public JsonIgnore()
		{
			// The parameterless form combines both flags, so the member is skipped when writing
			// and when reading.
			Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
		}

		public JsonIgnore(JsonIgnoreWhen usage)
		{
			Usage = usage;
		}
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
	public class JsonIgnoreMember : Attribute
	{
		public HashSet<string> Members { get; private set; }

		/// <summary>
		/// The cast picks the ICollection overload; passing the array directly would select this
		/// same params constructor again.
		/// </summary>
		public JsonIgnoreMember(params string[] members) : this((ICollection<string>)members)
		{
		}

		public JsonIgnoreMember(ICollection<string> members)
		{
			// The set drops duplicate names, and a null collection makes the HashSet constructor
			// throw.
			Members = new HashSet<string>(members);
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class JsonInclude : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class JsonAlias : Attribute
	{
		public string Alias { get; private set; }

		public bool AcceptOriginal { get; private set; }

		public JsonAlias(string aliasName, bool acceptOriginalName = false)
		{
			Alias = aliasName;
			AcceptOriginal = acceptOriginalName;
		}
	}
}
