/*
 * Passes each game event to its one IngameTutorialSequence and reports whether a sequence is
 * active. typeName is matched against the full name from GetType().ToString().
 */
using System.Collections.Generic;

public class CustomSequenceManager
{
	private readonly List<IngameTutorialSequence> sequences = new List<IngameTutorialSequence> { new IngameTutorialSequence() };

	public void CustomSequenceEventOccurred(string eventName)
	{
		foreach (IngameTutorialSequence sequence in sequences)
		{
			sequence.EventOccurred(eventName);
		}
	}

	public bool IsCustomSequenceActive(string typeName)
	{
		foreach (IngameTutorialSequence sequence in sequences)
		{
			if (sequence.IsActive && sequence.GetType().ToString() == typeName) return true;
		}
		return false;
	}
}
