/*
 * Declares the parameterless listener type that Broadcaster stores and calls for each event name.
 */
namespace Syrorex.Common
{
	public delegate void Call();
}
