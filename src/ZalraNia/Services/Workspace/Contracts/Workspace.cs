/*
 * Models ranges as a start and an end position, with one variant built from
 * TextPositionStartAtZero and one from FilePositionStartAtOne. Both variants keep their positions
 * in the base class's StartBase and EndBase. Emptiness, single-line checks, equality and hashing
 * are therefore all worked out once, in Range. The position-taking constructors reject a start
 * after the end. TextEdit pairs a range with replacement text, and Location pairs one with a URI.
 */
using System;
using System.Diagnostics;
using ZalraNia.Localization;
#pragma warning disable 1591

namespace ZalraNia.Services.Workspace.Contracts
{
    [DebuggerDisplay("Start = {StartBase.Line}:{StartBase.Character}, End = {EndBase.Line}:{EndBase.Character}")]
    public abstract class Range
    {
        protected virtual PositionBase EndBase { get; set; }
        /// <summary>
        /// A range is empty when both ends compare equal, for example 3:5 to 3:5.
        /// </summary>
        public virtual bool IsEmpty { get { return StartBase.Equals(EndBase); } }
        public virtual bool IsSingleline { get { return StartBase.Line == EndBase.Line; } }
        protected virtual PositionBase StartBase { get; set; }

        public override bool Equals(object obj)
        {
            bool eq = false;
            // Any Range subclass passes this check, so the outcome rests only on the two
            // positions' Equals.
            if (obj == null || !(obj is Range))
            {
                return false;
            }
            else
            {
                Range r = (Range)obj;
                if (r.StartBase.Equals(StartBase) && r.EndBase.Equals(EndBase))
                {
                    eq = true;
                }
            }
            return eq;
        }

        public override int GetHashCode()
        {
            // Hashes the same two positions that Equals compares, so equal ranges produce equal
            // hashes.
            return HashCode.Combine(StartBase, EndBase);
        }
    }

    [DebuggerDisplay("Start = {Start.Line}:{Start.Character}, End = {End.Line}:{End.Character}")]
    public class TextRangeStartAtZero : Range
    {
        public TextRangeStartAtZero(TextPositionStartAtZero start, TextPositionStartAtZero end)
        {
            // A start after the end throws, and the message is formatted from both positions.
            if (PositionBase.GreaterThan(start, end))
            {
                throw new ArgumentException(
                    string.Format(LocalizedResources.BufferPositionIncorrect, start.Line, start.Character, end.Line, end.Character));
            }
            StartBase = start;
            EndBase = end;
        }

        /// <summary>
        /// Gives both ends fresh default positions without the order check.
        /// </summary>
        public TextRangeStartAtZero()
        {
            StartBase = new TextPositionStartAtZero();
            EndBase = new TextPositionStartAtZero();
        }

        /// <summary>
        /// These setters skip the constructor's order check, so a start after the end can be
        /// assigned.
        /// </summary>
        public virtual TextPositionStartAtZero End { get { return EndBase as TextPositionStartAtZero; } set { EndBase = value; } }
        public virtual TextPositionStartAtZero Start { get { return StartBase as TextPositionStartAtZero; } set { StartBase = value; } }
    }

    [DebuggerDisplay("Start = {Start.Line}:{Start.Column}, End = {End.Line}:{End.Column}")]
    public class FileRangeStartAtOne : Range
    {
        public FileRangeStartAtOne(FilePositionStartAtOne start, FilePositionStartAtOne end)
        {
            if (PositionBase.GreaterThan(start, end))
            {
                throw new ArgumentException(
                    string.Format(LocalizedResources.BufferPositionIncorrect, start.Line, start.Character, end.Line, end.Character));
            }
            StartBase = start;
            EndBase = end;
        }

        /// <summary>
        /// This class has no parameterless constructor, so every instance goes through the order
        /// check before any setter is used.
        /// </summary>
        public virtual FilePositionStartAtOne End { get { return EndBase as FilePositionStartAtOne; } set { EndBase = value; } }
        public virtual FilePositionStartAtOne Start { get { return StartBase as FilePositionStartAtOne; } set { StartBase = value; } }
    }

    public class TextEdit
    {
        public TextRangeStartAtZero Range { get; set; }
        public string NewText { get; set; }
    }

    public class Location
    {
        public string Uri { get; set; }
        public Range Range { get; set; }
    }
}
