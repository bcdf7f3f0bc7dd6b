/*
 * Holds GOOSE subscribers, passing 100 to its base. Discrete input mappings refer to subscribers
 * by list position, so a removal must also renumber the mappings in the attached configuration.
 */
using System.Collections.Generic;

namespace Bradalia.Common.Iec61850.Enip2M
{
	public class Enip2MIec61850GooseSubscriberCollection : Belvovex.Common.RestrictedCollection<Enip2MIec61850GooseSubscriber>
	{
		public Enip2MIec61850Configuration Configuration { get; set; }

		public Enip2MIec61850GooseSubscriberCollection() : base(100)
		{
		}
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			// With no configuration attached, the item is removed but no mappings are renumbered.
			if (Configuration == null)
				return;
			ResetReferences(index, Configuration.DiscreteInputMappings);
		}

		private static void ResetReferences(int index, IEnumerable<Enip2MIec61850DiscreteInputMapping> collection)
		{
			foreach (var c in collection)
			{
				// A mapping to the removed position gets 255 in all four indexes. Mappings to
				// later positions shift down one, and 255 is skipped. For example, removing 2
				// turns 5 into 4.
				if (c.GooseSubscriberIndex == index)
				{
					c.GooseSubscriberIndex = 255;
					c.SpsIndex = 255;
					c.QIndex = 255;
					c.TIndex = 255;
				}
				else if (c.GooseSubscriberIndex != 255 && c.GooseSubscriberIndex > index)
				{
					c.GooseSubscriberIndex--;
				}
			}
		}

	}
}
