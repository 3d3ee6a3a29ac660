// Input pages: the input type buttons select the section of their input type.
function SelectInputButton(id) {
    var buttons = ["btn_mA_4-20_DC", "btn_V_0to10_DC", "btn_V_neg10to10_DC", "btn_FreqGen", "btn_FlowRate", "btn_RPM", "btn_DigiPulseGen"];
    for (var i = 0; i < buttons.length; i++) {
        ToggleDivSel(buttons[i], buttons[i] == id);
        ToggleDivSel(buttons[i] + "_Zen", buttons[i] + "_Zen" == id);
    }
}
function mA_4to20_Click(i, isZen) { SelectInputButton(isZen ? "btn_mA_4-20_DC_Zen" : "btn_mA_4-20_DC"); }
function V_0to10_Click(i, isZen) { SelectInputButton(isZen ? "btn_V_0to10_DC_Zen" : "btn_V_0to10_DC"); }
function V_neg10to10_Click(i, isZen) { SelectInputButton(isZen ? "btn_V_neg10to10_DC_Zen" : "btn_V_neg10to10_DC"); }
function FreqGen_Click(i, isZen) { SelectInputButton(isZen ? "btn_DigiPulseGen_Zen" : "btn_FreqGen"); }
function FlowRate_Click(i, isZen) { SelectInputButton(isZen ? "btn_FlowRate_Zen" : "btn_FlowRate"); }
function RPM_Click(i, isZen) { SelectInputButton(isZen ? "btn_RPM_Zen" : "btn_RPM"); }
function mA_4to20_P2P_Click(i) { SelectInputButton("btn_mA_4-20_DC"); }
function V_0to10_P2P_Click(i) { SelectInputButton("btn_V_0to10_DC"); }
function V_neg10to10_P2P_Click(i) { SelectInputButton("btn_V_neg10to10_DC"); }
function FreqGen_P2P_Click(i) { SelectInputButton("btn_FreqGen"); }
function FlowRate_P2P_Click(i) { SelectInputButton("btn_FlowRate"); }
function RPM_P2P_Click(i) { SelectInputButton("btn_RPM"); }
