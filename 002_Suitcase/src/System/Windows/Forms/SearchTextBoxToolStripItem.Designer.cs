using Suitcase.BaseControls;
namespace System.Windows.Forms
{
	public class SearchTextBoxToolStripItem : ToolStripControlHost
	{


	 	
	public SearchTextBoxToolStripItem() : base(  new   Suitcase.BaseControls.SearchTextBox())
	{
		// create underlying control in the base constructor.
		InitializeComponent();
	}

		public TextBox TextBox
		{
			get { return (Control as   Suitcase.BaseControls.SearchTextBox).TextBox; }
		}


		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchTextBoxToolStripItem));
			resources.ApplyResources(this, "$this");
			// 
			// SearchTextBoxToolStripItem
			// 
			this.Name = "SearchTextBoxToolStripItem";


		}
		#endregion
	}
}
