/*
 * Class-level attribute holding the names passed as params; with the parameterless constructor,
 * Names returns null.
 */
using System;

namespace DevelopmentLibraryServices
{
	[AttributeUsage(AttributeTargets.Class)]
	public class RequiredPeripherals : Attribute
	{
		protected string[] names;

		public RequiredPeripherals ()
		{}

		public RequiredPeripherals (params string[] names)
		{
			this.names = names;
		}

		public string[] Names
		{
			get { return names; }
		}
	}
}
