using System;
using com.gardetix.engine;
namespace com.gardetix.text {
  /// <summary>
  /// Interface that gives access to the symbols of an alphabet.
  /// </summary>
  public interface IAlphabet : IEngineObject, IDisposable {
  	/// <summary>
  	/// Number of symbols in the alphabet.
  	/// </summary>
  	uint SymbolCount {
  		// Valid indexes for GetSymbolAt run from 0 to SymbolCount minus 1.
  		get;
  	}
  	/// <summary>
  	/// Returns the symbol at the given index.
  	/// </summary>
  	string GetSymbolAt(uint index);
  	/// <summary>
  	/// Returns the symbol at the given index, encoded with the given charset.
  	/// </summary>
  	byte[] GetSymbolAt(uint index, Charset charset);
  }
}
