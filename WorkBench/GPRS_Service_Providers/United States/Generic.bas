' Mobile service provider settings read by the modem screen (ModemApnAndTechPh).
title = "Generic United States Mobile"
&APN = "internet"
&DOMAIN = "mobile.us.example.net"
&SMTP_SERVER = "smtp.mobile.us.example.net"
&SMTP_PORT = 25 // plain SMTP
&MAINTENANCE_APN = "maint.internet"
