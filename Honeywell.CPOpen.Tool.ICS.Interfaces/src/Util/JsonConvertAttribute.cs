/*
 * Declares an empty attribute with no members, usable only as a marker.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
	public class JsonConvertAttribute : Attribute
	{
	}
}
