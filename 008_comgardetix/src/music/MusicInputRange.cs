/*
 * Immutable value holder for one input range: a component number and first and last item values,
 * set once in the constructor and exposed through read-only properties.
 */
namespace com.gardetix.music {
    public sealed class MusicInputRange {
        private readonly int component;
        private readonly float firstItem;
        private readonly float lastItem;
        public int Component {
            get {
                return component;
            }
        }
        public float FirstItem {
            get {
                return firstItem;
            }
        }
        public float LastItem {
            get {
                return lastItem;
            }
        }
        /// <summary>
        /// Checks reference identity first, then compares all three fields; a null or
        /// non-MusicInputRange argument gives false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            if (obj == this) {
                return true;
            }
            MusicInputRange item = obj as MusicInputRange;
            return item != null && (component == item.component && firstItem == item.firstItem && lastItem == item.LastItem);
        }
        public override int GetHashCode() {
            int hash = 17;
            hash = 37 * hash + component;
            hash = 37 * hash + firstItem.GetHashCode();
            hash = 37 * hash + firstItem.GetHashCode();
            return hash;
        }
        /// <summary>
        /// Internal; the GetInputRangeAt getters of MusicElement and MusicScratchOut build
        /// instances with it.
        /// </summary>
        internal MusicInputRange(int component, float firstItem, float lastItem) {
            this.component = component;
            this.firstItem = firstItem;
            this.lastItem = lastItem;
        }
    }
}
