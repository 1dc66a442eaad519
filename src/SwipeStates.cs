public enum SwipeStates
{
	None,
	Up,
	Down
}
