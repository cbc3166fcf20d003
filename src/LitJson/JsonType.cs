/*
 * Lists JSON value kinds; None is 0, so it is the default.
 */
using System;

namespace LitJson
{
	public enum JsonType {
		None,
		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Float,
		Boolean
	}
}
