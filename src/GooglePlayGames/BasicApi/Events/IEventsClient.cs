using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events {
	/// <summary>
	/// Fetch results arrive through callbacks with a ResponseStatus. IncrementEvent takes a uint,
	/// so a step count can never be negative, and it returns nothing.
	/// </summary>
	public interface IEventsClient
	{
	  /// <summary>
	  /// Retrieves a list of all Events that exist for the game, regardless
	  /// of whether they should currently be exposed to the player
	  /// </summary>
	  /// <param name="source">The data source</param>
	  /// <param name="callback">The data callback</param>
	  void FetchAllEvents (DataSource source, Action<ResponseStatus, List<IEvent>> callback);

	  /// <summary>
	  /// Retrieves the number of Events that are currently available.
	  /// </summary>
	  /// <param name="source">The data source</param>
	  /// <param name="eventId">Event identifier.</param>
	  /// <param name="callback">The data callback</param>
	  void FetchEvent (DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

	  /// <summary>
	  /// Increments the specified event.
	  /// </summary>
	  /// <param name="eventId">The Event identifier</param>
	  /// <param name="stepsToIncrement">The number of steps to increment by</param>
	  void IncrementEvent (string eventId, uint stepsToIncrement);
	}
}
