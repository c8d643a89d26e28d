/*
 * Finds a challenge's linked neighbours by looking up their ids in the challenge manager, and
 * builds its description and reward text. Secret variants are used where set, with placeholder
 * text as the fallback.
 */
using UnityEngine;

namespace MetaFiz
{
	public static class MetaChallengeExtensions
	{
		public static MetaChallenge GetNext( this MetaChallenge c )
		{
			return MetaChallengeManager.Instance.Get( c.nextChallengeId );
		}
		
		public static MetaChallenge GetPrev( this MetaChallenge c )
		{		
			return MetaChallengeManager.Instance.Get( c.prevChallengeId );
		}
		
		public static string GetDescription( this MetaChallenge c )
		{
			if( c.secret )
			{		
				// A secret challenge never shows its normal description; without secret text it
				// gets a generic line.
				return string.IsNullOrEmpty(c.secretDescription) ? "Secret challenge." : c.secretDescription;
			}
			return string.IsNullOrEmpty(c.description) ? "Challenge description." : c.description;			
		}
		
		public static string GetRewardDescription( this MetaChallenge c )
		{
			// Secret reward text wins only when it is set; otherwise the order is the override,
			// then the reward's own description, then an empty string.
			if( c.secret && !string.IsNullOrEmpty(c.secretRewardDescription) )
			{
				return c.secretRewardDescription;
			}
			else if( !string.IsNullOrEmpty(c.overrideRewardDescription) )
			{
				return c.overrideRewardDescription;
			}
			else if( null != c.GetReward() )
			{
				return c.GetReward().GetDescription();
			}
			else
			{
				return string.Empty;
			}
		}
		
		public static string GetRewardDescriptionWhenNotSecret( this MetaChallenge c )
		{
			// Same order as GetRewardDescription without the secret check, but it ends in
			// placeholder text instead of an empty string.
			if( !string.IsNullOrEmpty(c.overrideRewardDescription) )
			{
				return c.overrideRewardDescription;
			}
			else if( null != c.GetReward() )
			{
				return c.GetReward().GetDescription();
			}
			else
			{
				return "No Decription";
			}
		}
	}
}
