/*
 * Builds the row of header tabs shown above the modem, WiFi and Ethernet configuration pages.
 * SetupTabsForApp reads the device configuration, picks which of nine prebuilt
 * CollapsableTabHeader objects to show and in what order, and decides whether unselected tabs must
 * collapse to fit. It then calls SelectTab, which places the visible tabs left to right along the
 * bottom edge and marks the chosen one. A click on any header is passed on as the Tab_Click event
 * with that tab's type, so the host decides when to select it. listVisibleTabs starts empty, so
 * SelectTab lays out nothing until SetupTabsForApp has run.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Define.Utilities;

#endregion // Using

namespace WorkBench.UI.Configurator.ModemWiFi
{
	public class ModemWiFi_TopNavUC : UserControl
	{
		#region Fields
		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Starts as NONE; SetupTabsForApp sets it to the base tab it finds, and SelectTab sets it
		/// to the last tab selected.
		/// </summary>
		public ModemWiFiXPortTab currTab = ModemWiFiXPortTab.NONE;

		const string stImgMain_Modem			="Modem";
		const string stImgMain_WiFi				="WiFi";
		const string stImgMain_XPortPro			="Ethernet";
		const string stImgRemoteAccess			="RemoteAccess";
		const string stImgContacts				="Contacts";
		const string stImgAlerts				="Alerts";
		const string stImgDataLog				="DataLog";
		const string stImgServer				="ServerUpdate";
		const string stImgXively				="Xively";


		/// <summary>
		/// The order of this list is the left-to-right order SelectTab uses; SetupTabsForApp clears
		/// and refills it on every call.
		/// </summary>
		List<CollapsableTabHeader> listVisibleTabs = new List<CollapsableTabHeader>();

		CollapsableTabHeader tabModem			= new CollapsableTabHeader(ModemWiFiXPortTab.MODEM,		stImgMain_Modem,		"Modem");
		CollapsableTabHeader tabWiFi			= new CollapsableTabHeader(ModemWiFiXPortTab.WIFI,		stImgMain_WiFi,			"WiFi");
		CollapsableTabHeader tabXPortPro		= new CollapsableTabHeader(ModemWiFiXPortTab.XPORT_PRO,	stImgMain_XPortPro,		"Ethernet");
		CollapsableTabHeader tabRemoteAccess	= new CollapsableTabHeader(ModemWiFiXPortTab.REMOTE_ACCESS,	stImgRemoteAccess,		"Remote Access");
		CollapsableTabHeader tabContacts		= new CollapsableTabHeader(ModemWiFiXPortTab.CONTACTS,		stImgContacts,			"Contacts");
		CollapsableTabHeader tabAlerts			= new CollapsableTabHeader(ModemWiFiXPortTab.ALARMS,		stImgAlerts,			"Alerts");	
		CollapsableTabHeader tabDataLog			= new CollapsableTabHeader(ModemWiFiXPortTab.DATALOG,		stImgDataLog,			"Data Log");		
		CollapsableTabHeader tabServer			= new CollapsableTabHeader(ModemWiFiXPortTab.SERVER_UPDATE,	stImgServer,			"Server Update");
		CollapsableTabHeader tabXively			= new CollapsableTabHeader(ModemWiFiXPortTab.XIVELY,		stImgXively,			"Xively");	
		
		/// <summary>
		/// Filled in the constructor with all nine headers, in the order used for parenting, click
		/// wiring and the visibility pass.
		/// </summary>
		CollapsableTabHeader[] arrAllTabs;

		/// <summary>
		/// True when the visible tabs at full width would be wider than the control; SelectTab
		/// passes it on to each tab.
		/// </summary>
		bool collapseWhenUnselected = false;


		int firstTabXPos = 20;
		int interTabMargin = 7;


		#endregion // Fields



		#region Construction, Destruction

		public ModemWiFi_TopNavUC()
		{
			InitializeComponent();


			arrAllTabs = new CollapsableTabHeader[] {	tabModem, tabWiFi, tabXPortPro, tabRemoteAccess, tabContacts, tabAlerts, tabDataLog, tabServer, tabXively };

			ToolTip toolTip = new ToolTip();
			toolTip.ShowAlways = true;

			foreach (var tab in arrAllTabs)
			{
				// Every panel is parented once here; later setups only toggle Visible rather than
				// adding or removing controls.
				tab.pnl.Parent = this;
				tab.Click += tab_Click;

				toolTip.SetToolTip(tab.pnl, tab.toolTip);
			}

		}


		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}



		#region Component Designer generated code

		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Modem_TopNavUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Modem_TopNavUC";
			this.Size = new System.Drawing.Size(581, 35);
			this.ResumeLayout(false);

		}

		#endregion





		#endregion // Construction, Destruction





		#region Events


		void tab_Click(object sender, EventArgs e)
		{
			var tab = (CollapsableTabHeader)sender;
			if (Tab_Click != null)
			{
				Tab_Click(this, new Define.Utilities.EventArgs<ModemWiFiXPortTab>(tab.tabType));
			}
		}
		#endregion // Events


		public event EventHandler<Define.Utilities.EventArgs<ModemWiFiXPortTab>> Tab_Click;




		#region Public Methods

		public void SetupTabsForApp(WorkBench.DataClasses.Device configData)
		{
			WorkBench.DataClasses.BaseMacro baseMacro = configData.baseMacro;
			var custMacro = configData.customMacroType;

			var app = WorkBench.DataClasses.ModemWiFiApp.NONE;
			var custApp = new WorkBench.DataClasses.Configurator.CustomApp_ModemWiFi();
			CollapsableTabHeader tabToEnable = null;

			// If the base macro is neither modem nor WiFi and the device has no XPortPro,
			// tabToEnable stays null and currTab keeps its previous value.
			if (baseMacro == WorkBench.DataClasses.BaseMacro.MODEM)
			{
				currTab = ModemWiFiXPortTab.MODEM;
				app = configData.modemData.app.value;
				custApp = configData.modemData.customApp;
				tabToEnable = tabModem;
			}
			else if (baseMacro == WorkBench.DataClasses.BaseMacro.WIFI)
			{
				currTab = ModemWiFiXPortTab.WIFI;
				app = configData.wifiData.app.value;
				custApp = configData.wifiData.customApp;
				tabToEnable = tabWiFi;
			}
			else if (Statix.device.hasXPortPro)
			{
				currTab = ModemWiFiXPortTab.XPORT_PRO;
				app = configData.xppData.app.value;
				custApp = configData.xppData.customApp;
				tabToEnable = tabXPortPro;
			}




			listVisibleTabs.Clear();
			if (tabToEnable != null)
			{
				listVisibleTabs.Add(tabToEnable);
			}

			// Alerts is shown for Xively or any other cloud macro; Contacts is added only when the
			// base is the modem.
			if ((custMacro == WorkBench.DataClasses.CustomMacro.XIVELY) || (configData.customMacroIsNonXivelyCloud))
			{
				listVisibleTabs.Add(tabAlerts);

				if (baseMacro == WorkBench.DataClasses.BaseMacro.MODEM)
				{
					listVisibleTabs.Add(tabContacts);
				}
			}

			// Xively and Server Update are exclusive: a Xively macro never also gets the Server
			// Update tab.
			if (custMacro == WorkBench.DataClasses.CustomMacro.XIVELY)
			{
				listVisibleTabs.Add(tabXively);
			}
			else if (configData.customMacroIsNonXivelyCloud)
			{
				listVisibleTabs.Add(tabServer);
			}



			// startX sums the full widths plus margins. For example, two visible tabs 100 and 80
			// pixels wide give 20+107+87 = 214, which fits the designer width of 581, so nothing
			// collapses.
			int startX = this.firstTabXPos;

			foreach (var tab in arrAllTabs)
			{
				bool shouldDisplayTab = false;
				foreach (var t in listVisibleTabs)
				{
					try
					{
						// Panels are compared by reference, so a tab is shown only when that same
						// header object is in listVisibleTabs.
						if (tab.pnl == t.pnl)
						{
							shouldDisplayTab = true;
							break;
						}
					}
					catch(Exception)
					{
					}
				}

				tab.pnl.Visible = shouldDisplayTab;
				if (shouldDisplayTab)
				{
					startX += tab.GetExpandedImgWidth() + this.interTabMargin;
				}
			}

			this.collapseWhenUnselected = (startX > this.Width);


			SelectTab(this.currTab);
		}


		public void SelectTab(ModemWiFiXPortTab selectedTab)
		{
			var toolTip = new ToolTip();

			int currX = this.firstTabXPos;

			foreach (var tab in listVisibleTabs)
			{

				// Set the image before placing the tab, because the selected or collapsed state
				// sets the panel width that moves currX.
				tab.SetupImg((selectedTab == tab.tabType), collapseWhenUnselected);

				


				// Bottom-aligns each panel, so tabs of different heights share one baseline.
				tab.pnl.Location = new Point(currX, this.Height - tab.pnl.Height);


				currX += (tab.pnl.Width + this.interTabMargin);
			}


			Helper.InvalidateAndRefreshControl(this);

			this.currTab = selectedTab;
		}

		#endregion
	}
}
