using System.Collections.Generic;
using System.Text;

namespace ORKFramework
{
	/// <summary>
	/// A combatant: its status values and the abilities it has learned.
	/// </summary>
	public class Combatant
	{
		/// <summary>
		/// The status values, by status ID; a missing ID counts as 0.
		/// </summary>
		public Dictionary<int, int> status = new Dictionary<int, int>();

		public List<AbilityShortcut> abilities = new List<AbilityShortcut>();

		public int GetStatus(int statusID)
		{
			int value;
			this.status.TryGetValue(statusID, out value);
			return value;
		}
	}

	/// <summary>
	/// Something a combatant can use from a menu or a shortcut slot.
	/// </summary>
	public interface IShortcut
	{
	}

	/// <summary>
	/// An ability a combatant has learned.
	/// </summary>
	public class AbilityShortcut : IShortcut
	{
		public int abilityID;

		public AbilityShortcut(int abilityID)
		{
			this.abilityID = abilityID;
		}
	}

	/// <summary>
	/// A status value a combatant pays to learn a leaf.
	/// </summary>
	public class LearnCost : BaseData
	{
		public int statusID;

		public int value;

		public bool CheckCosts(Combatant combatant)
		{
			return combatant.GetStatus(this.statusID) >= this.value;
		}

		public void Consume(Combatant combatant)
		{
			combatant.status[this.statusID] = combatant.GetStatus(this.statusID) - this.value;
		}

		/// <summary>
		/// Appends the value and the status value's name, after a comma if the text has costs already.
		/// </summary>
		public void GetCostString(ref StringBuilder text, Combatant combatant)
		{
			if (text.Length > 0)
			{
				text.Append(", ");
			}
			text.Append(this.value).Append(' ').Append(ORK.StatusValues[this.statusID]);
		}
	}

	/// <summary>
	/// Met when the combatant's status value is at least the value.
	/// </summary>
	public class StatusRequirement : BaseData
	{
		public int statusID;

		public int value;

		public bool Check(Combatant combatant)
		{
			return combatant.GetStatus(this.statusID) >= this.value;
		}

		/// <summary>
		/// Checks the requirements: with All every one must be met, with One at least one;
		/// no requirements are met either way.
		/// </summary>
		public static bool Check(Combatant combatant, StatusRequirement[] requirements, Needed needed)
		{
			// With One the first met requirement decides, with All the first unmet one.
			bool one = Needed.One.Equals(needed);
			for (int i = 0; i < requirements.Length; i++)
			{
				if (requirements[i].Check(combatant) == one)
				{
					return one;
				}
			}
			return !one || requirements.Length == 0;
		}
	}

	/// <summary>
	/// A leaf that teaches the combatant an ability.
	/// </summary>
	public class AbilityLeaf : DevelopmentLeaf
	{
		public int abilityID;

		/// <summary>
		/// Pays the costs and adds the ability, if the combatant can learn it.
		/// </summary>
		public override void Learn(Combatant combatant)
		{
			if (this.CanLearn(combatant))
			{
				this.ConsumeCosts(combatant);
				combatant.abilities.Add(new AbilityShortcut(this.abilityID));
			}
		}

		/// <summary>
		/// The combatant's learned ability of this leaf, or null while not learned.
		/// </summary>
		public override IShortcut GetShortcut(Combatant combatant)
		{
			return combatant.abilities.Find(ability => ability.abilityID == this.abilityID);
		}
	}
}
