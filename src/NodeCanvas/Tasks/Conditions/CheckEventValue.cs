using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;



namespace NodeCanvas.Tasks.Conditions
{
	/// <summary>
	/// Condition task that NodeCanvas wires to the OnCustomEvent event. OnCheck returns true once
	/// after an event of that name with an equal value, and false otherwise.
	/// </summary>
	[Category("✫ Utility")]
	[Description("Check if an event is received and it's value is equal to specified value, then return true for one frame")]
	[EventReceiver("OnCustomEvent")]
	public class CheckEventValue<T> : ConditionTask<GraphOwner>  {

		[RequiredField]
		public BBParameter<string> eventName;
		public BBParameter<T> value;

		/// <summary>
		/// Summary text for the node; it formats eventName and value through their ToString.
		/// </summary>
		protected override string info{
			get {return string.Format("Event [{0}].value == {1}", eventName, value);}
		}

		bool received;

		void OnCustomEvent(EventData receivedEvent){
			if (receivedEvent.name == eventName.value && Equals(receivedEvent.value, value.value))
				received = true;
		}

		protected override bool OnCheck(){
			bool check = received;
			received = false;
			return check;
		}
	}
}
