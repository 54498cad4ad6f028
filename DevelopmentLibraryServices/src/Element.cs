/*
 * Attribute for properties or fields carrying an integer priority, which stays zero when the
 * parameterless constructor is used.
 */
using System;

namespace DevelopmentLibraryServices
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class Element : Attribute
	{
		protected int priority;

		public Element ()
		{}

		public Element (int priority)
		{
			this.priority = priority;
		}

		public int Priority
		{
			get { return priority; }
		}
	}
}
