/*
 * Shared enums and constants for the player's data layer: navigation tabs and views, two fixed
 * error messages, and ExtendedValue, which pairs a value kind with an operation so that a filter
 * entry can state a condition such as not null, as FilterCriteria does for track file paths.
 */
using System;

namespace Bralevan.Player.Data
{
    public class ExtendedValue
    {
        public ExtendedValueType Type { get; set; }
        public ExtendedValueOperation Operation { get; set; }

        public ExtendedValue(ExtendedValueType type, ExtendedValueOperation operation)
        {
            Type = type;
            Operation = operation;
        }
    }

    public enum ExtendedValueOperation
    {
        None,
        Not
    }

    public enum ExtendedValueType
    {
        Null
    }

    public enum Tab
    {
        Home,
        Collection
    }

    public enum View
    {
        Album,
        Work,
        CD,
        Playlist,
        Playing
    }


    public static class ErrorMessage
    {
        public const String CreateDb = "Local database could not be created.";
        public const String StartWmp = "Could not initialise Windows Media Player.";
    }

}
