' Mobile service provider settings read by the modem screen (ModemApnAndTechPh).
title = "Generic United Kingdom Mobile"
&APN = "internet"
&DOMAIN = "mobile.uk.example.net"
&SMTP_SERVER = "smtp.mobile.uk.example.net"
&SMTP_PORT = 25 // plain SMTP
&MAINTENANCE_APN = "maint.internet"
