#!/usr/bin/env bash
# Starts the stand-ins in stubs/ on this machine (127.0.0.1), in the background, and writes the settings
# (Mono's HKCU registry) that point the suite at them. Run it before the tests or the program; running it
# again restarts the stand-ins. State and logs go to $BWSTUBS_RUN (default: ~/.cache/bwstubs).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
run=${BWSTUBS_RUN:-$HOME/.cache/bwstubs}
mkdir -p "$run"

# TLS: one self-signed certificate for 127.0.0.1, which Mono trusts after cert-sync (Mono matches the host
# against DNS names only, hence DNS:127.0.0.1).
if [ ! -f "$run/tls.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" \
        -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" \
        -keyout "$run/tls.key" -out "$run/tls.crt" 2>/dev/null
    cat "$run/tls.key" "$run/tls.crt" > "$run/tls.pem"
    # twice: a sync can drop the store file of an older certificate with the same subject, which is this one's too
    for _ in 1 2; do cert-sync --quiet --user "$run/tls.crt" >/dev/null; done
fi

# setting NAME VALUE: Software\CyvovoMibeRo\Valnetix\Common\ section Services, as RegistryHelper.GetSetting2 reads it.
settings=""
setting() { settings+="k.SetValue(\"$1\", \"$2\"); "; }

# start NAME PORT COMMAND...: (re)starts one stand-in, logging to $run/NAME.log.
start() {
    local name=$1 port=$2; shift 2
    if [ -f "$run/$name.pid" ] && kill "$(cat "$run/$name.pid")" 2>/dev/null; then
        for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null || break; sleep 0.2; done
    fi
    nohup "$@" >"$run/$name.log" 2>&1 &
    echo $! >"$run/$name.pid"
    for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && return 0; sleep 0.2; done
    echo "stand-in $name did not start; see $run/$name.log" >&2; return 1
}

# tls PORT BACKPORT: an https front on PORT for a plain-http stand-in on BACKPORT.
tls() { start "tls$1" "$1" socat "OPENSSL-LISTEN:$1,bind=127.0.0.1,reuseaddr,fork,cert=$run/tls.pem,verify=0" "TCP:127.0.0.1:$2"; }

# --- stand-ins (each block starts one and writes its settings) ---

# Controller: the document server (009 ValneTixBLL), state in $run/controller; https 8443 -> http 8080.
start controller 8080 python3 "$here/ControllerService/controller.py" 8080 "$run/controller"
tls 8443 8080
setting Controller "https://127.0.0.1:8443/DociaWS/services/controller"

# WebDav: the WebDAV host of 001 with its sign-in, open and site pages, files in $run/webdav; plain http 8082.
start webdav 8082 python3 "$here/WebDav/webdav.py" 8082 "$run/webdav"
setting WebDavHost "http://127.0.0.1:8082/dav"
setting WebDavAuth "http://127.0.0.1:8082/main/auth"
setting WebDavOpen "http://127.0.0.1:8082/main/open"
setting WebDavSite "http://127.0.0.1:8082/"

# Tips: the TIPS licence and usage service (010 IServiceTFM), refusing every check; the log and info calls
# it receives go to $run/tips-received.txt; https 8444 -> http 8081.
start tips 8081 python3 "$here/TipsService/server.py" 8081 "$run"
tls 8444 8081
setting Tips "https://127.0.0.1:8444/tips_wcf/ServiceTFM.svc/ssl"
setting TipsBasic "http://127.0.0.1:8081/tips_wcf/ServiceTFM.svc/basic"

# ProjectService: the project service (004 IBWService) with the metadata templates of templates.json;
# https 8446 -> http 8083.
start projectservice 8083 python3 "$here/ProjectService/projectservice.py" 8083
tls 8446 8083
setting ProjectService "https://127.0.0.1:8446/BWService.svc"

# --- end of stand-ins ---

csharp -e "var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(\"Software\\\\CyvovoMibeRo\\\\Valnetix\\\\Common\\\\\\\\Services\"); $settings k.Close();" >/dev/null
echo "stand-ins running; logs in $run"
