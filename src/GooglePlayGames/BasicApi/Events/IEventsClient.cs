using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// The client for accessing Google Play Game's Events API
    /// </summary>
    /// <exclude/>
    public interface IEventsClient
    {
        /// <summary>
        /// Gets the all events available for the currently signed in user.
        /// </summary>
        /// 
        /// <param name="source">
        /// Indicates whether or not the method should fetch from disk and/or the network.
        /// </param>
        ///
        /// <param name="callback">
        /// The callback that will be triggered with the list of available events.
        /// </param>
        void FetchAllEvents(
            DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches events by Id.
        /// </summary>
        /// 
        /// <param name="source">
        /// Indicates whether or not the method should fetch from disk and/or the network.
        /// </param>
        ///
        /// <param name="eventId">
        /// The Id of the event to fetch.
        /// </param>
        ///
        /// <param name="callback">
        /// The callback that will be triggered when the client gets a response back from the play
        /// service.
        /// </param>
        void FetchEvent(
            DataSource source,
            string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event by the value of numSteps.
        /// </summary>
        /// 
        /// <param name="eventId">The Id of the event to configure.</param>
        /// <param name="stepsToIncrement">
        /// The number of steps to increment when an event is unlocked, revealed, or incremented.
        /// </param>
        void IncrementEvent(
            string eventId,
            uint stepsToIncrement);
    }
}
