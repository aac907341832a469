/*
 * Tests learning an ability from an AbilityLeaf against a Combatant's status values. Leaf() builds
 * a leaf costing 30 of status 0 and 2 of status 1 and requiring 40 of status 0 or 5 of status 1,
 * and the tests check affordability, requirements, payment and the cost text.
 */
using ORKFramework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LeafTests
{
	private static AbilityLeaf Leaf()
	{
		// List order names status 0 "Experience" and status 1 "Skill Points", which gives the cost
		// text "30 Experience, 2 Skill Points".
		ORK.StatusValues = new System.Collections.Generic.List<string> { "Experience", "Skill Points" };
		AbilityLeaf leaf = new AbilityLeaf();
		leaf.abilityID = 4;
		leaf.learnCost = new LearnCost[] { new LearnCost { statusID = 0, value = 30 }, new LearnCost { statusID = 1, value = 2 } };
		leaf.learnRequirement = new StatusRequirement[] { new StatusRequirement { statusID = 0, value = 40 }, new StatusRequirement { statusID = 1, value = 5 } };
		// With Needed.One, 45 experience meets the requirement of 40 even though skill points stay
		// below 5.
		leaf.needed = Needed.One;
		return leaf;
	}

	private static Combatant Combatant(int experience, int skillPoints)
	{
		Combatant combatant = new Combatant();
		combatant.status[0] = experience;
		combatant.status[1] = skillPoints;
		return combatant;
	}

	[Fact]
	public void CanLearnNeedsCostsAndRequirements()
	{
		Assert.True(Leaf().CanLearn(Combatant(45, 2)));
		// 35 covers the cost of 30 but meets neither requirement.
		Assert.False(Leaf().CanLearn(Combatant(35, 2)));
		// A cost of 2 is refused with 1 skill point, while experience still meets the requirement.
		Assert.False(Leaf().CanLearn(Combatant(45, 1)));
	}

	[Fact]
	public void LearnPaysCostsAndGivesTheShortcut()
	{
		AbilityLeaf leaf = Leaf();
		Combatant combatant = Combatant(45, 3);
		Assert.Null(leaf.GetShortcut(combatant));
		leaf.Learn(combatant);
		// 45 − 30 = 15 and 3 − 2 = 1.
		Assert.Equal(15, combatant.GetStatus(0));
		Assert.Equal(1, combatant.GetStatus(1));
		Assert.Equal(4, ((AbilityShortcut)leaf.GetShortcut(combatant)).abilityID);
	}

	[Fact]
	public void CostStringListsEveryCost()
	{
		Assert.Equal("30 Experience, 2 Skill Points", Leaf().GetCostString(null));
		Assert.Equal(string.Empty, new AbilityLeaf().GetCostString(null));
	}

	[Fact]
	public void NeededAllWantsEveryRequirementOneWantsOne()
	{
		AbilityLeaf leaf = Leaf();
		Combatant combatant = Combatant(45, 2);
		Assert.True(leaf.CheckRequirements(combatant));
		leaf.needed = Needed.All;
		Assert.False(leaf.CheckRequirements(combatant));
		combatant.status[1] = 5;
		Assert.True(leaf.CheckRequirements(combatant));
		leaf.learnRequirement = new StatusRequirement[0];
		leaf.needed = Needed.One;
		// An empty requirement list passes under Needed.One.
		Assert.True(leaf.CheckRequirements(combatant));
	}

	[Fact]
	public void UnaffordableLeafIsNeitherPaidNorLearned()
	{
		AbilityLeaf leaf = Leaf();
		Combatant combatant = Combatant(45, 1);
		leaf.Learn(combatant);
		Assert.Equal(45, combatant.GetStatus(0));
		Assert.Null(leaf.GetShortcut(combatant));
	}

	[Fact]
	public void NullCombatantCannotLearn()
	{
		AbilityLeaf leaf = Leaf();
		Assert.True(leaf.CheckCosts(null));
		// The costs pass for null, yet CanLearn still refuses it.
		Assert.False(leaf.CanLearn(null));
	}
}
