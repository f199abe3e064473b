// Stand-in for Microsoft Office's command bars (Microsoft.Office.Core: CommandBars, CommandBar,
// CommandBarControls, CommandBarButton), which the add-in reaches through the host's DTE.CommandBars.
// Only the members the add-in calls. A command bar is a Windows Forms ToolStrip that the host program
// shows; each button raises Click when it is pressed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
	public enum MsoControlType { msoControlButton = 1 }

	public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4 }

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	/// <summary>The host's command bars, in the order they were added.</summary>
	public class CommandBars : IEnumerable
	{
		readonly List<CommandBar> m_bars = new List<CommandBar>();

		public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
		{
			CommandBar bar = new CommandBar((string)Name);
			if (Position is MsoBarPosition)
				bar.Position = (MsoBarPosition)Position;
			m_bars.Add(bar);
			return bar;
		}

		public IEnumerator GetEnumerator() { return m_bars.GetEnumerator(); }
	}

	public class CommandBar
	{
		/// <summary>What the host shows for this bar.</summary>
		public readonly ToolStrip Strip = new ToolStrip();
		public readonly CommandBarControls Controls;

		public CommandBar(string name)
		{
			Strip.Name = name;
			Strip.Visible = false;
			Controls = new CommandBarControls(this);
		}

		public bool Visible { get { return Strip.Visible; } set { Strip.Visible = value; } }

		public MsoBarPosition Position
		{
			get { return Strip.Dock == DockStyle.Left ? MsoBarPosition.msoBarLeft : Strip.Dock == DockStyle.Right ? MsoBarPosition.msoBarRight : Strip.Dock == DockStyle.Bottom ? MsoBarPosition.msoBarBottom : MsoBarPosition.msoBarTop; }
			set { Strip.Dock = value == MsoBarPosition.msoBarLeft ? DockStyle.Left : value == MsoBarPosition.msoBarRight ? DockStyle.Right : value == MsoBarPosition.msoBarBottom ? DockStyle.Bottom : DockStyle.Top; }
		}
	}

	public class CommandBarControls
	{
		readonly CommandBar m_bar;
		public CommandBarControls(CommandBar bar) { m_bar = bar; }

		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			if (!(Type is MsoControlType) || (MsoControlType)Type != MsoControlType.msoControlButton)
				throw new ArgumentException("control type");
			CommandBarButton button = new CommandBarButton();
			m_bar.Strip.Items.Add(button.Item);
			return button;
		}
	}

	public class CommandBarControl
	{
		public readonly ToolStripButton Item = new ToolStripButton();
	}

	public class CommandBarButton : CommandBarControl
	{
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		public CommandBarButton()
		{
			Item.Click += delegate
			{
				bool cancelDefault = false;
				if (Click != null)
					Click(this, ref cancelDefault);
			};
		}

		public string Caption { get { return Item.Text; } set { Item.Text = value; Item.ToolTipText = value; } }

		/// <summary>Takes the button face from the image on the clipboard.</summary>
		public void PasteFace()
		{
			Item.Image = Clipboard.GetImage();
			if (Item.Image != null)
				Item.DisplayStyle = ToolStripItemDisplayStyle.Image;
		}
	}
}
