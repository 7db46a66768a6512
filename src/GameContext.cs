/*
 * Holds shared game flags and a cross-ad config that is created on first query if none was set.
 * The two queries create it with different defaults, so whichever runs first decides the config.
 * If IsGooglePlus runs first, interShow keeps its type default instead of true.
 */
using UnityEngine;
using Rooster;

public class GameContext : SingletonGame<GameContext>
{

  public CrossAdsConfig crossAdConfig { get; set; }

	public bool HasShowUpgradeVersion { get; set; }

	public bool IsGooglePlus() {
		if (crossAdConfig == null) {
			crossAdConfig = new CrossAdsConfig();
			return crossAdConfig.googlePlus;
		}
		else {
			return crossAdConfig.googlePlus;
		}
    }

  public bool IsShowInter() {
    if (crossAdConfig == null) {
      crossAdConfig = new CrossAdsConfig() {interShow = true} ;
      return crossAdConfig.interShow;
    }
    else {
      return crossAdConfig.interShow;
    }
  }
}
