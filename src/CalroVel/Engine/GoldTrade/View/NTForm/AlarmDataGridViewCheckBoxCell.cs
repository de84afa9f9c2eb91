/*
 * A grid checkbox cell whose content-click override never calls the base DataGridViewCheckBoxCell
 * handler.
 */
using System.Windows.Forms;
namespace CalroVel.Engine.GoldTrade.View.NTForm
{
    public class AlarmDataGridViewCheckBoxCell : DataGridViewCheckBoxCell
    {
        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
        }
    }
}
