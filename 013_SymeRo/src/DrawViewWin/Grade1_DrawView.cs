using System.Windows.Forms;

namespace SymeRo.DrawViewWin
{
}
