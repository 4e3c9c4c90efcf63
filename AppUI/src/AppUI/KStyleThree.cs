using System.Windows.Forms;

namespace AppUI
{
    /// <summary>
    /// 三栏式界面的基类: panel1、panel2 依次靠左, panel3 填充其余部分. 派生窗体在设计器中设置各栏的内容
    /// </summary>
    public partial class KStyleThree : Form
    {
        public KStyleThree()
        {
            InitializeComponent();
        }
    }
}
