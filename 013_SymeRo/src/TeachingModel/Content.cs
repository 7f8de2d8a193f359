/*
 * Holds one record of sixteen text values, each a public read-write string property over its own
 * private backing field, with no logic beyond storing and returning what is set. Nothing is
 * validated or derived: null, empty or any text is kept as given. No property depends on another,
 * so the values can be set in any order. The DebuggerBrowsable attributes hide every backing field
 * from debugger views, and NoInlining on every accessor makes each read and write a real method
 * call.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Instances start with every value null; callers fill whichever properties they need, and an
    /// unset one stays null, so readers should expect null rather than an empty string.
    /// </summary>
    public class Content
    {
        /// <summary>
        /// Marked hidden so a debugger's variable view lists each value once, under its property,
        /// instead of twice; the same attribute repeats on every field below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _workid;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _satge;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _grade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _title;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _author;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _dynasty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _content;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _introduce;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _annotation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _translation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _appreciation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _wiki;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _manIntroduce;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _birthYear;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _deathYear;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _manwiki;

        /// <summary>
        /// Every accessor is marked NoInlining, so the JIT keeps it as a separate call that shows
        /// in stack traces and profilers; the body only copies between property and field, so a
        /// getter returns exactly the last value set.
        /// </summary>
        public string workid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _workid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _workid = value;
            }
        }

        /// <summary>
        /// The name satge is part of the public surface as written; renaming it or its field _satge
        /// changes what every reference to it must use.
        /// </summary>
        public string satge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _satge;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _satge = value;
            }
        }

        public string grade
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _grade;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _grade = value;
            }
        }

        public string title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _title;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _title = value;
            }
        }

        public string author
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _author;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _author = value;
            }
        }

        public string dynasty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dynasty;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _dynasty = value;
            }
        }

        public string content
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _content;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _content = value;
            }
        }

        public string introduce
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _introduce;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _introduce = value;
            }
        }

        /// <summary>
        /// Unlike most properties here, this name starts with a capital letter, as do ManIntroduce,
        /// BirthYear, DeathYear and Manwiki; C# names are case-sensitive, so references must match
        /// this casing.
        /// </summary>
        public string Annotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _annotation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _annotation = value;
            }
        }

        public string translation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _translation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _translation = value;
            }
        }

        public string appreciation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _appreciation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _appreciation = value;
            }
        }

        /// <summary>
        /// Backed by _wiki, a separate field from _manwiki behind Manwiki, so setting one never
        /// changes the other.
        /// </summary>
        public string wiki
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wiki;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _wiki = value;
            }
        }

        public string ManIntroduce
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _manIntroduce;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _manIntroduce = value;
            }
        }

        /// <summary>
        /// Stored as a string, not a number: no parsing or range check happens here, so any text,
        /// including an empty string or null, is accepted, and comparing two years needs conversion
        /// by the caller.
        /// </summary>
        public string BirthYear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _birthYear;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _birthYear = value;
            }
        }

        public string DeathYear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _deathYear;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _deathYear = value;
            }
        }

        public string Manwiki
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _manwiki;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _manwiki = value;
            }
        }

        /// <summary>
        /// Assigns nothing, so every field keeps the default null until its setter runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Content()
        {
        }
    }
}
