using com.gardetix.geometry;

namespace com.gardetix.ink
{
    /// <summary>
    /// A selected area, grown or shrunk by geometric shapes and reported to change listeners.
    /// </summary>
    public interface ISelection
    {
        void AddChangeListener(SelectionChangeListener listener);

        void RemoveChangeListener(SelectionChangeListener listener);

        void SelectRectangle(Rectangle rectangle, SelectionModifier modifier);

        void SelectPolygon(Point[] vertices, SelectionModifier modifier);

        void SelectCircle(Circle circle, SelectionModifier modifier);

        void SelectAll();

        void SelectNone();

        void Combine(ISelection other, SelectionModifier modifier);

        bool IsEmpty();
    }
}
