// Stand-in for NodeCanvas's editor attributes (ParadoxNotion.Design): labels for the graph editor.
using System;

namespace ParadoxNotion.Design {
	public class CategoryAttribute : Attribute {
		public CategoryAttribute(string category) { }
	}

	public class DescriptionAttribute : Attribute {
		public DescriptionAttribute(string description) { }
	}

	public class RequiredFieldAttribute : Attribute {
	}

	/// <summary>Names the methods that receive a graph's events.</summary>
	public class EventReceiverAttribute : Attribute {
		public readonly string[] eventMessages;

		public EventReceiverAttribute(params string[] eventMessages) => this.eventMessages = eventMessages;
	}
}
