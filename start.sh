#!/usr/bin/env bash
# Builds the site and starts it on 127.0.0.1: MariaDB with the schema and seed rows loaded anew,
# the mail sink, Mono's FastCGI server and nginx. Run it again to restart them all.
set -e
cd "$(dirname "$0")"
root=$PWD
mkdir -p run
dotnet build Site.csproj -nologo -v q
pkill -f 'fastcgi-mono-server4|DebuggingServer|nginx: master' || true
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql /run/mysqld
  mysqld_safe >run/mysqld.log 2>&1 &
  for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < db/schema.sql
/usr/bin/python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:2525 >run/mail.log 2>&1 &
fastcgi-mono-server4 /applications=/:$root/src/ /socket=tcp:127.0.0.1:9000 >run/fastcgi.log 2>&1 &
cat >run/nginx.conf <<CONF
user root;
pid $root/run/nginx.pid;
error_log $root/run/nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path $root/run/body;
  fastcgi_temp_path $root/run/fastcgi;
  server {
    listen 127.0.0.1:8080;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $root/src\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c $root/run/nginx.conf -e $root/run/nginx.log
sleep 2
echo "Admin sign-in: http://127.0.0.1:8080/Admin/Login.aspx"
