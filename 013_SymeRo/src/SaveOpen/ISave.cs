/*
 * SaveFile takes one page, or a page collection with a file name and IsLoaclSave, which defaults
 * to false.
 */
using System.Collections.ObjectModel;

namespace SymeRo.SaveOpen
{
	public interface ISave
	{
		void SaveFile<T>(T Page);

		void SaveFile<T>(ObservableCollection<T> listPage, string fileName, bool IsLoaclSave = false);
	}
}
