// What a line-cast trap does when its line is crossed: Drop falls, Stay does nothing.
public enum TrapLineCastType
{
	Drop,
	Stay
}
