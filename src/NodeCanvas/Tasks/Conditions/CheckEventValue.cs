using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;



namespace NodeCanvas.Tasks.Conditions
{
	/// <summary>
	/// Condition task that NodeCanvas wires to the OnCustomEvent event. As shown, OnCheck returns
	/// false on every check.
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

		protected override bool OnCheck(){
			return false;
		}
	}
}
