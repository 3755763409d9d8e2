/*
 * Builds the panner's editor from an ISurroundParameters. Each control forwards its user action
 * straight to that interface; the control keeps no state of its own.
 */
using System.Windows.Forms;

namespace syleNexDotNet
{
	/// <summary>
	/// The panner's editor: the current surround type, a button for each command and the response
	/// speed (0..100).
	/// </summary>
	public class SurroundEditorControl : UserControl
	{
		ISurroundParameters parameters;

		public SurroundEditorControl(ISurroundParameters parameters)
		{
			this.parameters = parameters;

			Label surroundType = new Label { Text = parameters.CurrentSurroundType.Name, Dock = DockStyle.Top };
			Button properties = new Button { Text = "Properties", Dock = DockStyle.Top };
			properties.Click += delegate { parameters.OpenProperties(); };
			Button configuration = new Button { Text = "Surround configuration", Dock = DockStyle.Top };
			configuration.Click += delegate { parameters.SurroundConfiguration(); };
			TrackBar responseSpeed = new TrackBar { Minimum = 0, Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			// The slider's whole number from 0 to 100 is passed as a double.
			responseSpeed.ValueChanged += delegate { parameters.SetResponseSpeed(responseSpeed.Value); };

			// Controls docked Top are laid out from the end of the collection, so this reversed
			// order shows the label first and the slider last.
			Controls.AddRange(new Control[] { responseSpeed, configuration, properties, surroundType });
			Size = new System.Drawing.Size(200, 140);
		}
	}
}
