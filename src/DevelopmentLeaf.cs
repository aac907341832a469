using UnityEngine;
using System.Text;

namespace ORKFramework
{
	using ORKFramework.Utility;

	/// <summary>
	/// Base class for all leaf classes.
	/// </summary>
	public abstract class DevelopmentLeaf : BaseData
	{
		/// <summary>
		/// Selects whether every status requirement or only one of them must be met.
		/// </summary>
		[ORKEditorInfo(separator = true, isEnumToolbar=true, toolbarWidth=75, labelText="Learn Requirements")]
		[ORKEditorHelp("Needed", "Either all or only one requirement must be met.", "")]
		public Needed needed;

		/// <summary>
		/// The costs for learning this leaf.
		/// Learning can consume "Experience" type status values.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Learn Costs")]
		[ORKEditorArray(false, "Add Learn Cost", "Adds a learn cost.\nLearning can consume 'Experience' type status values.", "",
						"Remove", "Removes this learnCost", "", isCopy=true, isMove=true,
						foldout = true, foldoutText = new string[] { "Learn Cost", "Learning can consume 'Experience' type status values.", ""},
						removeType=ORKDataType.StatusValue, removeCheckField="statusID")]
		public LearnCost[] learnCost = new LearnCost[0];

		/// <summary>
		/// Status requirements checked by CheckRequirements, combined according to needed.
		/// </summary>
		[ORKEditorArray(false, "Add Status Requirement", "Adds a status requirement.\nLearning can depend on status requirements.", "",
						"Remove", "Removes this requirement", "", isCopy=true, isMove=true,
						foldout=true, foldoutText=new string[]{"Status Requirement", "Learning can depend on status requirements.", ""})]
		public StatusRequirement[] learnRequirement = new StatusRequirement[0];

		/// <summary>
		/// Protected constructor.
		/// </summary>
		protected DevelopmentLeaf()
		{

		}

		/// <summary>
		/// Tries to learn this leaf.
		/// </summary>
		/// <param name="combatant">The combatant that learns this leaf.</param>
		public abstract void Learn(Combatant combatant);

		/// <summary>
		/// Gets the shortcut for this leaf, if it exists.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="combatant">The combatant that learns this leaf.</param>
		public abstract IShortcut GetShortcut(Combatant combatant);

		/// <summary>
		/// Checks if the leaf can be learned.
		/// </summary>
		/// <returns><c>true</c>, if the combatant can learn the leaf, <c>false</c> otherwise.</returns>
		/// <param name="combatant">The combatant that learns this leaf.</param>
		public bool CanLearn(Combatant combatant)
		{
			// Costs are checked before requirements, so a null combatant passes CheckCosts but is
			// still rejected by CheckRequirements, and CanLearn returns false.
			return this.CheckCosts(combatant) && this.CheckRequirements(combatant);
		}

		/// <summary>
		/// Checks if the combatant has the needed learn costs.
		/// </summary>
		/// <returns><c>true</c>, if costs are met, <c>false</c> otherwise.</returns>
		/// <param name="combatant">The combatant that learns this leaf.</param>
		public bool CheckCosts(Combatant combatant)
		{
			// A null combatant skips every cost check and counts as affordable; callers relying on
			// this alone must handle null themselves.
			if (combatant != null)
			{
				for (int i = 0; i < this.learnCost.Length; i++)
				{
					if (!this.learnCost[i].CheckCosts(combatant))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Consumes the learn costs of the combatant.
		/// </summary>
		/// <param name="combatant">The combatant that learns this leaf.</param>
		public void ConsumeCosts(Combatant combatant)
		{
			// Consumes every cost in order without checking first; call CheckCosts (or CanLearn)
			// beforehand to avoid paying for an unlearnable leaf.
			for (int i = 0; i < this.learnCost.Length; i++)
			{
				this.learnCost[i].Consume(combatant);
			}
		}

		/// <summary>
		/// Checks the status requirements to learn this leaf.
		/// </summary>
		/// <returns><c>true</c>, if status requirements are met, <c>false</c> otherwise.</returns>
		/// <param name="combatant">The combatant that learns this leaf.</param>
		public bool CheckRequirements(Combatant combatant)
		{
			// Whether all or only one requirement must be met comes from the needed setting.
			return combatant != null && StatusRequirement.Check(combatant, this.learnRequirement,
				this.needed);
		}

		/// <summary>
		/// Gets the string describing the needed learn costs.
		/// </summary>
		/// <returns>The cost string.</returns>
		/// <param name="combatant">The combatant that learns this leaf.</param>
		public string GetCostString(Combatant combatant)
		{
			// Each cost appends its own text to the shared builder; with no costs the result is an
			// empty string.
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < this.learnCost.Length; i++)
			{
				this.learnCost[i].GetCostString(ref text, combatant);
			}
			return text.ToString();
		}
	}
}
