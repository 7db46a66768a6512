// The world-2 boss: a BossAI that LevelManager finds and ends with EndGame.
public class BossPicollo : BossAI
{
}
