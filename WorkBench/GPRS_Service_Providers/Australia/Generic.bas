' Mobile service provider settings read by the modem screen (ModemApnAndTechPh).
title = "Generic Australia Mobile"
&APN = "internet"
&DOMAIN = "mobile.au.example.net"
&SMTP_SERVER = "smtp.mobile.au.example.net"
&SMTP_PORT = 25 // plain SMTP
&MAINTENANCE_APN = "maint.internet"
