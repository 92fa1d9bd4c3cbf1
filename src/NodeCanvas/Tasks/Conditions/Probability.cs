/*
 * Returns true at random on each check, with chance probability divided by maxValue; the defaults
 * 0.5 and 1 give 50%, which info shows as "50%".
 */
using System;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;



namespace NodeCanvas.Tasks.Conditions
{


	[Category("✫ Utility")]
	[Description("Return true or false based on the probability settings. Outcome is calculated EACH time this is checked")]
	public class Probability : ConditionTask  {

		public BBParameter<float> probability = 0.5f;
		public BBParameter<float> maxValue = 1;

		protected override string info{
			get {return (probability.value / maxValue.value * 100) + "%";}
		}

		protected override bool OnCheck(){
			// Float Random.Range includes both ends, and any roll up to probability counts as
			// true.
			return UnityEngine.Random.Range(0,maxValue.value) <= probability.value;
		}
	}
}
