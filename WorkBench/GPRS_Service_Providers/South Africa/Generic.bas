' Mobile service provider settings read by the modem screen (ModemApnAndTechPh).
title = "Generic South Africa Mobile"
&APN = "internet"
&DOMAIN = "mobile.za.example.net"
&SMTP_SERVER = "smtp.mobile.za.example.net"
&SMTP_PORT = 25 // plain SMTP
&MAINTENANCE_APN = "maint.internet"
