/*
 * Kinds of element and page actions for history, plus IAction. ExecuteUndo and ExecuteRedo perform
 * the action, and the generic CanUndoExecute and CanRedoExecute report whether each may run.
 */
namespace SymeRo.RecoderAction
{
	public enum EnumElementActionType
	{
		Add,
		Dele,
		Forward,
		BackWard,
		Copy,
		Past,
		Cut,
		ScaleTranform,
		TranslateTransform,
		RotateTransform,
		GestureTransform
	}

	public enum EnumHistoryNodeType
	{
		Element,
		Page
	}

	public enum EnumPageActionType
	{
		New,
		Dele,
		Copy,
		Past,
		Cut,
		ZoomOut,
		ZoomIn
	}

	public interface IAction
	{
		void ExecuteUndo();

		void ExecuteRedo();

		bool CanUndoExecute<T>(T par);

		bool CanRedoExecute<T>(T par);
	}
}
