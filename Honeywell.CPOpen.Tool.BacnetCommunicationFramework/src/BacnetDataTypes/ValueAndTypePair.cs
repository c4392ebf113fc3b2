/*
 * Pairs an object value with a System.Type, without checking that they match.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
	internal class ValueAndTypePair
	{
		public object Data { get; set; }
		public Type TypeOfData { get; set; }
	}
}
