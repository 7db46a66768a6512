// How a spider trap moves: on its own, or once it detects the player.
public enum SpiderType
{
	AutoMove,
	DetectMove
}
