/*
 * Attribute for properties or fields carrying an integer size, which stays zero unless the
 * constructor taking a size is used.
 */
using System;

namespace DevelopmentLibraryServices
{
	[AttributeUsage (AttributeTargets.Property | AttributeTargets.Field)]
	public class FixedSize : Attribute
	{
		protected int size;

		public FixedSize ()
		{}

		public FixedSize (int size)
		{
			this.size = size;
		}

		public int Size
		{
			get	{ return size; }
		}
	}
}
