/*
 * Declares LitJson's reflection metadata and converter delegate types. It covers a member's info,
 * field flag and type, an array or list shape, and an object shape with a dictionary flag and
 * named properties. The delegates come in untyped internal forms and generic public forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;


namespace LitJson
{
    internal struct PropertyMetadata {
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}


	internal struct ArrayMetadata {
		private Type element_type;
		private bool is_array;
		private bool is_list;

		public Type ElementType {
			get {
				// An unset element type falls back to typeof(JsonData), so a default ArrayMetadata
				// reports JsonData.
				if (element_type == null)
					return typeof(JsonData);

				return element_type;
			}

			set { element_type = value; }
		}

		public bool IsArray {
			get { return is_array; }
			set { is_array = value; }
		}

		public bool IsList {
			get { return is_list; }
			set { is_list = value; }
		}
	}

	internal struct ObjectMetadata {
		private Type element_type;
		private bool is_dictionary;
		private IDictionary<string, PropertyMetadata> properties;

		public Type ElementType {
			get {
				if (element_type == null)
					return typeof(JsonData);

				return element_type;
			}

			set { element_type = value; }
		}

		public bool IsDictionary {
			get { return is_dictionary; }
			set { is_dictionary = value; }
		}

		/// <summary>
		/// Null in a default ObjectMetadata until it is assigned.
		/// </summary>
		public IDictionary<string, PropertyMetadata> Properties {
			get { return properties; }
			set { properties = value; }
		}
	}

	/// <summary>
	/// The untyped importer maps one object to another, and the exporter writes an object through a
	/// JsonWriter.
	/// </summary>
	internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);

	internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);


}
