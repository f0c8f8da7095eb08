#!/usr/bin/env python3
"""Stand-in for FenvaLor's update server, which cannot be had here.

Listens on 127.0.0.1 at PORT and answers GET software/?csv=1&product=NAME with the line
"download-link,NAME,version" for NAME, looked up in PRODUCTS (a file of such lines), and with an
empty body for a product it does not know.

Usage: updateserver.py PORT PRODUCTS
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        if url.path != '/software/' or query.get('csv') != ['1']:
            self.send_error(404)
            return
        product = query.get('product', [''])[0]
        body = ''
        with open(sys.argv[2]) as products:
            for line in products:
                fields = line.strip().split(',')
                if len(fields) >= 3 and fields[1] == product:
                    body = line.strip() + '\n'
                    break
        data = body.encode('ascii')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
