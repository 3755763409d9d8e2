/*
 * Shows test log entries in a four-column details list of time, opcode, data text and test name.
 * Every AddMessage overload passes empty strings down to the three-argument form, which marshals
 * the work onto the list view's thread before adding the row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ntTest
{
	/// <summary>
	/// Summary description for LogForm.
	/// </summary>
	public class LogForm : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader timeStamp;
		private System.Windows.Forms.ColumnHeader result;
		private System.Windows.Forms.ColumnHeader description;
		private System.Windows.Forms.ColumnHeader whichTest;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public LogForm()
		{
			InitializeComponent();
		}

		public void AddMessage(string opCode)
		{
	    	AddMessage(opCode, "");
		}

		public void AddMessage(string opCode, string testName)
		{
	    	AddMessage(opCode, testName, "");
		}

		private delegate void AddMessageDelegate(string opCode, string testName, string description);
		
		private void AddMessageInvoked(string opCode, string testName, string description)
		{
			// The sub-item order must match the column order set in InitializeComponent: Time,
			// Result, Data, Test.
			listView.Items.Add(new ListViewItem(new string[] {
									DateTime.Now.ToLongTimeString(), opCode, description, testName}));
			// Scrolls so that the newly added last row becomes the top visible item.
			listView.TopItem = listView.Items[listView.Items.Count-1];
			listView.Update();
		}

        public void AddMessage(string opCode, string testName, string description)
        {
			// Invoke runs the add synchronously on the thread that owns the list view, so
			// listeners on worker threads can log; it fails if the control's handle was never
			// created.
			listView.Invoke(new AddMessageDelegate(this.AddMessageInvoked), new object[] {opCode, testName, description});
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.timeStamp = new System.Windows.Forms.ColumnHeader();
			this.result = new System.Windows.Forms.ColumnHeader();
			this.description = new System.Windows.Forms.ColumnHeader();
			this.whichTest = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.timeStamp,
																					   this.result,
																					   this.description,
																					   this.whichTest});
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(376, 227);
			this.listView.TabIndex = 0;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// timeStamp
			// 
			this.timeStamp.Text = "Time";
			this.timeStamp.Width = 54;
			// 
			// result
			// 
			this.result.Text = "Result";
			// 
			// description
			// 
			this.description.Text = "Data";
			this.description.Width = 80;
			// 
			// whichTest
			// 
			this.whichTest.Text = "Test";
			this.whichTest.Width = 320;
			// 
			// LogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Name = "LogForm";
			this.Size = new System.Drawing.Size(376, 227);
			this.ResumeLayout(false);

		}
	}
}
