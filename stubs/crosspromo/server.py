# Replacement for the cross-promotion server: serves this folder on 127.0.0.1 (/api/game/ is api/game/index.json).
import functools
import http.server
import os
import sys


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        path = super().translate_path(path)
        return os.path.join(path, "index.json") if os.path.isdir(path) else path


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
handler = functools.partial(Handler, directory=os.path.dirname(os.path.abspath(__file__)))
server = http.server.ThreadingHTTPServer(("127.0.0.1", port), handler)
print("Serving on http://127.0.0.1:%d/" % server.server_address[1], flush=True)
server.serve_forever()
