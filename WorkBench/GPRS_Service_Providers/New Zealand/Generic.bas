' Mobile service provider settings read by the modem screen (ModemApnAndTechPh).
title = "Generic New Zealand Mobile"
&APN = "internet"
&DOMAIN = "mobile.nz.example.net"
&SMTP_SERVER = "smtp.mobile.nz.example.net"
&SMTP_PORT = 25 // plain SMTP
&MAINTENANCE_APN = "maint.internet"
