/*
 * Builds a product picker whose model radio group is always shown, with module type, power supply,
 * port and channel groups rebuilt below it whenever the model changes, depending on the OEM and on
 * showChannels. RefreshProperties clears those groups, refills them, and passes a running Y
 * position by ref through AddSelectorGroup, so non-empty groups stack downward and are centered.
 * It then places the Select button last and sizes the control to fit. btnSelect_Click checks each
 * shown group, writes the choices into stampProductInfo, fills _modules and then raises the base
 * class close event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Define.ProductInfo;

using System.Drawing;
using Define.UICommon;

namespace Define.ProductPicker
{
    public partial class ProductPicker : ClosableUserControl
    {
       /// <summary>
       /// Holds the edited result; the constructor builds a new instance from the passed-in one,
       /// and btnSelect_Click writes the chosen values into that instance.
       /// </summary>
       public StampProductInfo stampProductInfo;
       OEM_Comp oem;
       /// <summary>
       /// Filled only by btnSelect_Click when showChannels is set, one entry per channel; modules
       /// returns it as an array.
       /// </summary>
       public List<ModuleInfo> _modules = new List<ModuleInfo>();
       public string title = "";
       static int groupBoxWidth = 200;
       /// <summary>
       /// Control width, 220 with the default group width; every group and the button are centered
       /// on half of it.
       /// </summary>
       int thisWidth = groupBoxWidth+20;
       int interGroupMargin = 15;
       RadioGroupBoxUC<DeviceType> radioGroup_DeviceType = new RadioGroupBoxUC<DeviceType>("Model", groupBoxWidth);
       RadioGroupBoxUC<PortType> radioGroup_Port1 = new RadioGroupBoxUC<PortType>("Port 1", groupBoxWidth);
       RadioGroupBoxUC<int> radioGroup_NumChannels = new RadioGroupBoxUC<int>("Channels", groupBoxWidth);
       RadioGroupBoxUC<ModuleType> radioGroup_ModuleType = new RadioGroupBoxUC<ModuleType>("Input Module Type", groupBoxWidth);
       RadioGroupBoxUC<PowerSupplyType> radioGroup_PowerSupplyType = new RadioGroupBoxUC<PowerSupplyType>("Power Supply", groupBoxWidth);
       /// <summary>
       /// When false, no module type or channel groups are built, and btnSelect_Click adds no
       /// modules.
       /// </summary>
       bool showChannels;
       public ModuleInfo[] modules { get { return _modules.ToArray(); } }

       public ProductPicker(StampProductInfo stampProductInfo, OEM_Comp oem, bool showChannels)
       {
           InitializeComponent();
           // Later writes go to this new instance, not to the argument object.
           this.stampProductInfo = new StampProductInfo(stampProductInfo);
           this.oem = oem;
           this.showChannels = showChannels;         
           // btnSelect is declared in the designer file, but InitializeComponent does not create
           // it, so it is built here; RefreshProperties sets its location.
           btnSelect = new Button();
           btnSelect.Parent = this;
           btnSelect.Text = "Select";
           btnSelect.Click += new EventHandler(btnSelect_Click);
           btnSelect.Size = new Size(153, 33);
          
           radioGroup_DeviceType.AddItem("ZEN-LOG", DeviceType.ZEN_LOG); 
           radioGroup_DeviceType.AddItem("ZEN-RTU/U", DeviceType.ZEN_RTU_U); 
           radioGroup_DeviceType.AddItem("ZEN-RTU/R", DeviceType.ZEN_RTU_R);
           radioGroup_DeviceType.AddItem("ZEN-RTU-MINI", DeviceType.ZEN_RTU_MINI);
           radioGroup_DeviceType.AddItem("ZEN-IOT", DeviceType.ZEN_IOT);
           radioGroup_DeviceType.AddItem("Nimbus", DeviceType.NIMBUS);
           radioGroup_DeviceType.AddItem("IoT Bridge", DeviceType.IOT_BRIDGE);

           // Setting Checked in code does not raise the radio button Click that drives
           // SelectionChanged, so the explicit RefreshProperties call below builds the dependent
           // groups.
           radioGroup_DeviceType.SelectItem(stampProductInfo.deviceType);
           int startY = 15;
           AddSelectorGroup(radioGroup_DeviceType, ref startY);
           radioGroup_DeviceType.SelectionChanged += new EventHandler(RefreshProperties);
           RefreshProperties();
           // Power supply and port are preselected only after RefreshProperties has filled their
           // groups; before that, SelectItem would find no matching item.
           radioGroup_PowerSupplyType.SelectItem(stampProductInfo.powerSupply);
           radioGroup_Port1.SelectItem(stampProductInfo.port1Type);
       }

       /// <summary>
       /// Adapter so the parameterless rebuild can handle the model group's SelectionChanged event.
       /// </summary>
       private void RefreshProperties(object sender, EventArgs e)
       {
           RefreshProperties();
       }

       /// <summary>
       /// Every group below the model group is cleared and rebuilt from the current model, OEM and
       /// showChannels, so earlier choices in those groups are dropped when the model changes.
       /// Groups stack in the order they are added here.
       /// </summary>
       private void RefreshProperties()
       {                      
           DeviceType dt = radioGroup_DeviceType.GetSelectedItem();
           radioGroup_ModuleType.ClearItems();
           radioGroup_PowerSupplyType.ClearItems();
           radioGroup_Port1.ClearItems();
           radioGroup_NumChannels.ClearItems();
           // Layout restarts 15 px below the model group.
           int posY = radioGroup_DeviceType.Location.Y + radioGroup_DeviceType.Height + interGroupMargin;

           // Module type choices exist only for this OEM, and only when channels are shown.
           if (showChannels && oem == OEM_Comp.GALNETIX)
           {
               radioGroup_ModuleType.AddItem("Isolated", ModuleType.IN_ISO);
               radioGroup_ModuleType.AddItem("Non-isolated", ModuleType.IN_NONISO);              
               AddSelectorGroup(radioGroup_ModuleType, ref posY);
           }

           // Power supply is offered only for this OEM, and only for models whose product code
           // includes it according to ProductCodeInclPowerSupply.
           if (oem == OEM_Comp.DEFINE && ProductInfo.ProductInfo.ProductCodeInclPowerSupply(dt))
           {
               radioGroup_PowerSupplyType.AddItem("LV", PowerSupplyType.LV);
               radioGroup_PowerSupplyType.AddItem("MV", PowerSupplyType.MV);
               radioGroup_PowerSupplyType.AddItem("HV", PowerSupplyType.HV);
               AddSelectorGroup(radioGroup_PowerSupplyType, ref posY);
           }

           // Port options depend on the model; a model with no case here gets no port group.
           if (oem == OEM_Comp.DEFINE)
           {
               if (dt == DeviceType.ZEN_LOG)
               {
                   radioGroup_Port1.AddItem("RS (RS422)", PortType.RS422);
                   radioGroup_Port1.AddItem("EMOD (Ethernet Modbus)", PortType.XPORT_MBTCP);
               }
               if (dt == DeviceType.ZEN_RTU_R || dt == DeviceType.ZEN_RTU_U)
               {
                   radioGroup_Port1.AddItem("EMOD (XPort MB/TCP)", PortType.XPORT_MBTCP);
                   radioGroup_Port1.AddItem("EIP (Ethernet IP)", PortType.XPORT_EIP);
               }

               if(dt == DeviceType.ZEN_RTU_MINI)
               {
                   radioGroup_Port1.AddItem("EMOD (XPort MB/TCP)", PortType.XPORT_MBTCP);
                   radioGroup_Port1.AddItem("WiFi", PortType.WIFI_GECKO);
               }

               if (dt == DeviceType.ZEN_IOT)
               {
                   radioGroup_Port1.AddItem("RS", PortType.RS422);
                   radioGroup_Port1.AddItem("EIOT (Ethernet IOT)", PortType.XPORT_PRO);
                   radioGroup_Port1.AddItem("WiFi", PortType.WIFI_GECKO);
               }

               if (dt == DeviceType.NIMBUS)
               {
                   radioGroup_Port1.AddItem("WiFi", PortType.WIFI_GECKO);
               }

               if (dt == DeviceType.IOT_BRIDGE)
               {
                   radioGroup_Port1.AddItem("WiFi", PortType.WIFI_GECKO);
               }

               // None is added last, and only when the model already offered at least one port.
               if (radioGroup_Port1.itemsCount > 0)
                   radioGroup_Port1.AddItem("None", PortType.NONE);
                     
           }
           else if(oem == OEM_Comp.GALNETIX)
           {              
               if (oem == OEM_Comp.GALNETIX)
               {
                   // This OEM gets the same two port options for every model.
                   radioGroup_Port1.AddItem("XPort ASCII", PortType.XPORT_ASCII);
                   radioGroup_Port1.AddItem("RS-422", PortType.RS422);
               }
           }

           // Empty groups are not positioned, so they take no vertical space.
           if (radioGroup_Port1.itemsCount > 0)
               AddSelectorGroup(radioGroup_Port1, ref posY);

           if (showChannels)
           {
               // This OEM, or the one model named here, gets a single 16-channel choice that is
               // preselected, so no click is needed; the next model may choose 0 to 16 in steps of
               // 4, and other models get no channel group.
               if (oem == OEM_Comp.GALNETIX || dt == DeviceType.ZEN_LOG)
               {
                   radioGroup_NumChannels.AddItem("16", 16);
                   radioGroup_NumChannels.SelectItem(0);
               }
               else if (dt == DeviceType.ZEN_IOT)
               {
                   radioGroup_NumChannels.AddItem("0", 0);
                   radioGroup_NumChannels.AddItem("4", 4);
                   radioGroup_NumChannels.AddItem("8", 8);
                   radioGroup_NumChannels.AddItem("12", 12);
                   radioGroup_NumChannels.AddItem("16", 16);               
               }
           }

           if (radioGroup_NumChannels.itemsCount > 0)
               AddSelectorGroup(radioGroup_NumChannels, ref posY);


           // Groups left empty by this pass are hidden; their old radio buttons were already
           // disposed by ClearItems.
           radioGroup_ModuleType.SetVisibilityFromItemCount();
           radioGroup_PowerSupplyType.SetVisibilityFromItemCount();
           radioGroup_Port1.SetVisibilityFromItemCount();
           radioGroup_NumChannels.SetVisibilityFromItemCount();

           // With the 153 px button and the 220 px control, X = 110 - 76 = 34; the control height
           // ends 15 px below the button.
           btnSelect.Location = new Point(thisWidth / 2 - btnSelect.Width / 2, posY);
           posY += btnSelect.Height + 15;
           this.Size = new Size(thisWidth, posY);
           this.Invalidate();
           this.Refresh();

       }

       /// <summary>
       /// With a 205 px group control, X = 110 - 102 = 8; a 100 px tall group placed at Y 15 moves
       /// locY to 15 + 100 + 15 = 130.
       /// </summary>
       private void AddSelectorGroup(UserControl uc, ref int locY)
       {
           uc.Parent = this;
           int locX = thisWidth / 2 - uc.Width / 2;
           uc.Location = new Point(locX, locY);
           locY = locY + uc.Height + interGroupMargin;
       }

       /// <summary>
       /// Checks the groups in display order and stops at the first one that has options but no
       /// selection, showing a message and leaving the picker open. Values already checked are
       /// stored before the later checks, so an early return can still leave the model updated.
       /// </summary>
       private void btnSelect_Click(object sender, EventArgs e)
       {
           if (radioGroup_DeviceType.itemsCount > 0 && !radioGroup_DeviceType.SelectionMade())
           {
               Define.UICommon.MyMessageBox.Show("Please select a model",MyMessageBox.Icons.CROSS);
               return;
           }

           stampProductInfo.deviceType = radioGroup_DeviceType.GetSelectedItem();

           if (showChannels && radioGroup_ModuleType.itemsCount > 0 && !radioGroup_ModuleType.SelectionMade())
           {
               Define.UICommon.MyMessageBox.Show("Please select an input module type", MyMessageBox.Icons.CROSS);
               return;
           }
           // Without a module type group, modules use the isolated type.
           ModuleType mt = (radioGroup_ModuleType.itemsCount > 0 ? radioGroup_ModuleType.GetSelectedItem() : ModuleType.IN_ISO);

           // The same test that decided whether the power supply group was built decides here
           // whether its value is read; otherwise LV is stored.
           if (oem == OEM_Comp.DEFINE && ProductInfo.ProductInfo.ProductCodeInclPowerSupply(stampProductInfo.deviceType))
           {
               if (radioGroup_PowerSupplyType.itemsCount > 0 && !radioGroup_PowerSupplyType.SelectionMade())
               {
                   Define.UICommon.MyMessageBox.Show("Please select a power supply type", MyMessageBox.Icons.CROSS);
                   return;
               }
               stampProductInfo.powerSupply = radioGroup_PowerSupplyType.GetSelectedItem();
           }
           else
               stampProductInfo.powerSupply = PowerSupplyType.LV;

           if (radioGroup_Port1.itemsCount > 0 && !radioGroup_Port1.SelectionMade())
           {
               Define.UICommon.MyMessageBox.Show("Please make your Port 1 selection", MyMessageBox.Icons.CROSS);
               return;
           }
           // When no port group was built, GetSelectedItem returns the default PortType value.
           stampProductInfo.port1Type = radioGroup_Port1.GetSelectedItem();

           if (showChannels)
           {
               if (radioGroup_NumChannels.itemsCount > 0 && !radioGroup_NumChannels.SelectionMade())
               {
                   Define.UICommon.MyMessageBox.Show("Please select the number of channels", MyMessageBox.Icons.CROSS);
                   return;
               }

               // Modules are numbered from 1. For example, choosing 4 adds modules 1 to 4, each
               // with type mt, and choosing 0 adds none. New entries are appended after any
               // entries already in _modules.
               int numChannels = radioGroup_NumChannels.GetSelectedItem();
               for (int i = 0; i < numChannels; i++)
               {
                   _modules.Add(new ModuleInfo(i + 1, mt));
               }
           }
           
           // Reached only after every check has passed.
           base.EmitClose(this,EventArgs.Empty);
       }
    }
}
